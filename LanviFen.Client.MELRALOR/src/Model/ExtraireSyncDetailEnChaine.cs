/*
 * Binds ExtraireDétail to synchronous documents; the string branch decodes UTF-8 and turns NUL
 * characters into spaces.
 */
using LanviFen.Client.MELRALOR.Proxy.Sync;

namespace LanviFen.Client.MELRALOR.Model
{
    public class ExtraireSyncDetailEnChaine : ExtraireDétail<CareProviderDocumentType, string  >
    {
        


    }
}
