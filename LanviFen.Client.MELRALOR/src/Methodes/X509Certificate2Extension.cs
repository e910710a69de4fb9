/*
 * Helpers to ask the user for a PIN and hand it to a certificate's private-key provider. The modal
 * dialog returns the masked text through its ref argument. The extension takes such a string,
 * opens the key's container through native calls and attaches the resulting provider handle to the
 * certificate. The two public static fields hold a PIN and a reset flag that any caller can read
 * or change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Drawing;

namespace LanviFen.Client.MELRALOR.Methodes
{
    public static class X509Certificate2Extension
    {
        /// <summary>
        /// Code pin du certificat. permettant encore l'extraction d'infos du certificat même hors la fonction
        /// </summary>
        public static string pinCode = "";

        /// <summary>
        /// Variable permettant de savoir si le code pin doit être réinitialisé
        /// </summary>
        public static bool resetPinCode = false;

        /// <summary>
        /// Builds the form in code and shows it modally. value seeds the text box and is
        /// overwritten with the box's content when the dialog closes, on Cancel too, so callers
        /// must check the returned DialogResult.
        /// </summary>
        public static DialogResult DemandeCodePin(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            textBox.PasswordChar = '*';

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 60, 13);
            textBox.SetBounds(140, 20, 60, 20);
            buttonOk.SetBounds(20, 50, 75, 23);
            buttonCancel.SetBounds(120, 50, 75, 23);

            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(220, 80);
            form.Controls.AddRange(new Control[] {
				label,
				textBox,
				buttonOk,
				buttonCancel
			});
            // The label auto-sizes once it is added, so the width is recomputed here. With its
            // left edge at 9 and a measured width of 300, Right is 309 and the client area widens
            // to 319, while short prompts keep 220.
            form.ClientSize = new Size(Math.Max(220, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        /// <summary>
        /// A null certificate throws ArgumentNullException, and the cast throws unless the private
        /// key is exposed as RSACryptoServiceProvider, in both cases before any native call.
        /// </summary>
        public static void SetPinForPrivateKey(this X509Certificate2 certificate, string pin)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");
            RSACryptoServiceProvider key = (RSACryptoServiceProvider)certificate.PrivateKey;
            IntPtr providerHandle = IntPtr.Zero;

            // Characters outside ASCII become '?' in the buffer.
            byte[] pinBuffer = Encoding.ASCII.GetBytes(pin);

            // Opens the key's own container and provider silently. It fills providerHandle through
            // the captured local, so it must run before the two calls that use that handle.
            SafeNativeMethods.Execute(() => SafeNativeMethods.CryptAcquireContext(ref providerHandle, key.CspKeyContainerInfo.KeyContainerName,
                key.CspKeyContainerInfo.ProviderName, key.CspKeyContainerInfo.ProviderType, SafeNativeMethods.CryptContextFlags.Silent));

            SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(providerHandle, SafeNativeMethods.CryptParameter.KeyExchangePin, pinBuffer, 0));

            SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(certificate.Handle,
                SafeNativeMethods.CertificateProperty.CryptoProviderHandle, 0, providerHandle));
        }
    }
}
