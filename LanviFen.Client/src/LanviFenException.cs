/*
 * An exception type for the client that adds no state; each constructor just passes its arguments
 * to the matching base Exception constructor.
 */
using System;

namespace LanviFen.Client
{
    [Serializable]
    public class LanviFenException : Exception
    {
        public LanviFenException()
            : base()
        {
        }

        public LanviFenException(string msg)
            : base(msg)
        {
        }

        public LanviFenException(string msg, Exception inner)
            : base(msg, inner)
        {
        }

        /// <summary>
        /// Works with the Serializable attribute so serialization can rebuild the exception from
        /// saved data.
        /// </summary>
        protected LanviFenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
