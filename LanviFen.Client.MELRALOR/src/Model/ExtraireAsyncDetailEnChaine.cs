/*
 * Binds ExtraireDétail to asynchronous documents, so ExecuteWithoutWS yields the detail as text.
 */
using LanviFen.Client.MELRALOR.Proxy.Async;

namespace LanviFen.Client.MELRALOR.Model
{
    public class ExtraireAsyncDetailEnChaine : ExtraireDétail<CareProviderDocumentType, string>
    {

    }

}
