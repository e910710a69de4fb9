using System;

namespace LanviFen.Client.Eid
{
    /// <summary>
    /// Thrown when no eID card is found in a reader.
    /// </summary>
    [Serializable]
    public class EidNotFoundException : LanviFenException
    {
        public EidNotFoundException(string msg)
            : base(msg)
        {
        }

        protected EidNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
