using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

using LanviFen.Client.MELRALOR.Proxy.Async;


namespace LanviFen.Client.MELRALOR.Model
{
    /// <summary>
    /// Reads the DetailFile property of a sync or async care-provider document by reflection and
    /// turns its content into TDetail: a stream, a string, or an XML-deserialized object.
    /// </summary>
    public class ExtraireDétail<TDocument, TDetail>
    {
        private TDocument careProviderDocument;
        public TDocument CareProviderDocument
        {
            get { return this.careProviderDocument; }
            set { this.careProviderDocument = value; }
        }

        private TDetail detailFile;
        public TDetail DetailFile
        {
            get { return this.detailFile; }
        }

        /// <summary>
        /// Requires CareProviderDocument to be set and to expose a DetailFile property; an
        /// unsupported wrapper or content type throws LanviFenException.
        /// </summary>
        public void ExecuteWithoutWS()
        {
            if (this.careProviderDocument == null)
            {
                throw new InvalidOperationException("No Care Provider Document is provided");
            }
            byte[] detailFileZipped = null;
            System.IO.MemoryStream detailFileStream = null;
            // Extraction du détail en fonction de ce qui est encapsulé
            PropertyInfo detailFilePropertyInfo = careProviderDocument.GetType().GetProperty("DetailFile");
            Object wrapper = detailFilePropertyInfo.GetValue(this.careProviderDocument, null);
            Wrapped asyncWrapped = wrapper as Wrapped;
            LanviFen.Client.MELRALOR.Proxy.Sync.Wrapped syncWrapped = wrapper as LanviFen.Client.MELRALOR.Proxy.Sync.Wrapped;
            Inline asyncInline = wrapper as Inline;
            // Each cast yields null unless the wrapper is exactly that generated type, so only one
            // of the six branches below runs; sync and async proxies have distinct but same-named
            // types.
            LanviFen.Client.MELRALOR.Proxy.Sync.Inline syncInline = wrapper as LanviFen.Client.MELRALOR.Proxy.Sync.Inline;
            DetailFileType asyncPlainText = wrapper as DetailFileType;
            LanviFen.Client.MELRALOR.Proxy.Sync.DetailFileType syncPlainText = wrapper as LanviFen.Client.MELRALOR.Proxy.Sync.DetailFileType;
           
            if (asyncWrapped != null)
            {
                // Réponse async avec encapsulé de transport
                if (asyncWrapped.contentType == "application/zip")
                {
                    // The async wrapper accepts only "application/zip"; unlike the sync branch
                    // below, an empty content type is rejected.
                    detailFileZipped = Convert.FromBase64String(asyncWrapped.Value);
                }
                else
                {
                    throw new LanviFenException("Detail file content type not supported: " + asyncWrapped.contentType);
                }
            }
            else if (syncWrapped != null)
            {
                // Réponse sync avec encapsulé de transport
                if (String.IsNullOrEmpty(syncWrapped.contentType) ||
                    syncWrapped.contentType == "application/zip")
                {
                    detailFileZipped = Convert.FromBase64String(syncWrapped.Value);
                }
                else
                {
                    throw new LanviFenException("Detail file content type not supported: " + syncWrapped.contentType);
                }
            }
            else if (asyncInline != null)
            {
                // Réponse async avec encapsulé XML (inline), normalement jamais utilisé !!! car provoque destruction de caractères comme ISO-8895
                if (asyncInline.Value != null)
                {
                    // Transformation de la chaîne en stream (pas de conversion car on manipule des tableau de bytes)
                    byte[] inlineValue = Encoding.UTF8.GetBytes(asyncInline.Value);
                    // publiclyVisible is true so GetBuffer can be called on this stream in the
                    // string conversion below.
                    detailFileStream = new MemoryStream(inlineValue, 0, inlineValue.Length, false, true);
                }
                else if (asyncInline.Any != null)
                {
                    // 1er noeud XML - transformation du XML en stream (pas de conversion )
                    byte[] anyValue = Encoding.UTF8.GetBytes(asyncInline.Any.OuterXml);
                    detailFileStream = new MemoryStream(anyValue, 0, anyValue.Length, false, true);
                }
                else
                {
                    // Pas de détail
                    detailFileStream = new MemoryStream();
                }
            }
            else if (syncInline != null)
            {
                // Réponse sync avec encapsulé XML (inline), normalement jamais utilisé !!! car provoque destruction de caractères comme ISO-8895
                if (syncInline.Value != null)
                {
                    // Transformation de la chaîne en stream
                    byte[] inlineValue = Encoding.UTF8.GetBytes(syncInline.Value);
                    detailFileStream = new MemoryStream(inlineValue, 0, inlineValue.Length, false, true);
                }
                else if (syncInline.Any != null)
                {
                    // Transformation du XML en stream (pas de conversion )
                    byte[] anyValue = Encoding.UTF8.GetBytes(syncInline.Any.OuterXml);
                    detailFileStream = new MemoryStream(anyValue, 0, anyValue.Length, false, true);
                }
                else
                {
                    // Pas de détail
                    detailFileStream = new MemoryStream();
                }
            }
            else if (asyncPlainText != null)
            {
                // Réponse async avec encapsulé texte en UTF-8 (inline), normalement jamais utilisé !!! car provoque destruction de caractères comme ISO-8895
                byte[] plainTextValue = Encoding.UTF8.GetBytes(asyncPlainText.Value);
                detailFileStream = new MemoryStream(plainTextValue, 0, plainTextValue.Length, false, true);
            }
            else if (syncPlainText != null)
            {
                // Réponse sync avec encapsulé texte (inline), normalement jamais utilisé !!! car provoque destruction de caractères comme ISO-8895
                byte[] plainTextValue = Encoding.UTF8.GetBytes(syncPlainText.Value);
                detailFileStream = new MemoryStream(plainTextValue, 0, plainTextValue.Length, false, true);
            }

            // A null stream here means a zip payload was decoded or nothing matched; only the zip
            // case can continue.
            if (detailFileStream == null)
            {
                // Dézippage du zip
                if (detailFileZipped != null)
                {
                    byte[] writeData = new byte[2048];
                    detailFileStream = new MemoryStream();
                    MemoryStream zippedMemoryStream = new MemoryStream(detailFileZipped, false);
                    using (ZipInputStream zippedStream = new ZipInputStream(zippedMemoryStream))
                    {
                        // Only the first zip entry is read; any further entries are ignored.
                        zippedStream.GetNextEntry();
                        Int32 size;
                        while ((size = zippedStream.Read(writeData, 0, writeData.Length)) > 0)
                        {
                            detailFileStream.Write(writeData, 0, size);
                        }
                    }
                    // Rewound so the conversions below read from the start.
                    detailFileStream.Position = 0;
                }
                else
                {
                    throw new LanviFenException("Detail file content type not supported: " + (wrapper != null ? wrapper.GetType().ToString() : "null"));
                }
            }

            // Définition du résultat en fonction des possibilités
            if (typeof(TDetail).IsAssignableFrom(detailFileStream.GetType()))
            {
                // Type du résultat est un type de flux
                detailFile = (TDetail) (Object) detailFileStream;

            }
            else if (typeof(TDetail) == typeof(String))
            {
                // Type du résultat est une chaîne de caractères

                String response = Encoding.UTF8.GetString(detailFileStream.GetBuffer(), 0, (int)detailFileStream.Length);
                detailFile = (TDetail) (Object) response.Replace('\0', ' ');
            }
            else
            {
                // Type du résultat est du XML
                XmlReader reader = XmlReader.Create(detailFileStream);
                XmlSerializer serializer = new XmlSerializer(typeof(TDetail));

                // CanDeserialize checks that the root element matches TDetail before reading,
                // giving a clear error instead of an exception from Deserialize.
                if (serializer.CanDeserialize(reader))
                {
                    detailFile = (TDetail) serializer.Deserialize(reader);
                }
                else
                {
                    throw new LanviFenException("The detail file does not contain an element of the provide type: " + typeof(TDetail));
                }
            }
        }
    }
}
