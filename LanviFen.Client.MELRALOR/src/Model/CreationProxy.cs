/*
 * Builds web-service proxies for the synchronous and asynchronous care-provider services, both set
 * up the same way. Each starts from a RootDefaults configuration that points its XKMS2 client at
 * the given address, then sets the target URL, a ten-minute timeout, a policy carrying the login
 * and password, and an X509 client credential. The credential comes from the current certificate
 * of a SessionManager built on that configuration. The two methods differ only in proxy type and
 * in the asynchronous one turning off FixForOldEid, and any failure, such as a malformed address,
 * is left for the caller to catch.
 */
using System;
using ICSharpCode.SharpZipLib;

using LanviFen.Client.MELRALOR.Proxy.Async;
using LanviFen.Client.Wse3;
using LanviFen.Client.MELRALOR.Proxy.Sync;
using eH4WD;
using Microsoft.Web.Services3.Security.Tokens;
using LanviFen.Client.Config.Defaults;

namespace LanviFen.Client.MELRALOR.Model
{
    #region Création des proxy
    public static class CréationProxy
    {
        public static string idCertificat;

        public static LanviFenCareProviderSyncService CréerProxySync(string sLogin, string sPass, string sAdrXKMS, string sAdrSync)
        {


            RootDefaults parametres = new RootDefaults();
            
            // new Uri throws on a null or malformed XKMS address before any proxy is created.
            parametres.Xkms2Client.Xkms2Endpoint.Address = new Uri(sAdrXKMS);

            LanviFenCareProviderSyncService serviceSyncLanviFen = new LanviFenCareProviderSyncService();
            serviceSyncLanviFen.Url = sAdrSync;

            serviceSyncLanviFen.Timeout = 600000;// timeout en millisecondes, sinon pas assez de temps pour les reqts synchrones, 
            // qui durent parfois entre 10s et 60 secondes

            serviceSyncLanviFen.SetPolicy(new AssignerLanviFenPolicy(sLogin, sPass));

            SessionManager mySessionManager = new SessionManager(parametres);
            lock (mySessionManager)
            {
                serviceSyncLanviFen.SetClientCredential<X509SecurityToken>(new X509SecurityToken(mySessionManager.CurrentCertificate));
            }

            return serviceSyncLanviFen;
        }

        public static LanviFenCareProviderAsyncService CréerProxyAsync(string sLogin, string sPass, string sAdrXKMS, string sAdrASync)
        {
           
            
            RootDefaults parametres = new RootDefaults();
            parametres.Xkms2Client.Xkms2Endpoint.Address = new Uri(sAdrXKMS );
            
            // Only the asynchronous proxy sets this flag; the synchronous one keeps whatever
            // RootDefaults provides.
            parametres.Xkms2Client.Authentication.Signature.FixForOldEid = false;

            
            LanviFenCareProviderAsyncService serviceASyncLanviFen = new LanviFenCareProviderAsyncService();
            serviceASyncLanviFen.Url = sAdrASync;
            

            serviceASyncLanviFen.Timeout = 600000;

            serviceASyncLanviFen.SetPolicy(new AssignerLanviFenPolicy(sLogin, sPass));



            SessionManager mySessionManager = new SessionManager(parametres );

            lock (mySessionManager)
            {
                serviceASyncLanviFen.SetClientCredential<X509SecurityToken>(new X509SecurityToken(mySessionManager.CurrentCertificate));
            }
            
            return serviceASyncLanviFen;
        }



    }
    #endregion
}
