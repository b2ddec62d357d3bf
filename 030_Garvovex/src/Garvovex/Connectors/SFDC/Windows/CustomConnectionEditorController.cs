/*
 * Connection editor controller that, whenever a property change is evaluated, unpacks a stored
 * password blob into the separate password, token and proxy password fields before running the
 * default evaluation. The blob held in "password" is Base64 of UTF-16 XML for SFDCPasswords; once
 * unpacked, that field is cleared so later evaluations skip it. A non-empty "token" field stops
 * evaluation with an error, while decoding failures are only logged.
 */
namespace Garvovex.Connectors.SFDC.Windows
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SDK.Common.Windows;
    using Garvovex.Connectors.SDK.Common.Windows.Models;
    using Garvovex.Connectors.SFDC.DataContracts;
    using Garvovex.Connectors.SFDC.Logging;

    public class CustomConnectionEditorController : DefaultEditorController
    {
        protected override PropertyUpdateInfo EvaluatePropertyChangeCustom(PropertyModel propertyModel, PropertyModel changedPropertyModel = null)
        {
            // Models are found by exact, case-sensitive name; any that are absent come back null.
            var oldPropertyInitialTokenModel = this.propertyModels.FirstOrDefault(p => p.Name.Equals("token"));
            var oldPropertyConvertedTokenModel = this.propertyModels.FirstOrDefault(p => p.Name.Equals("sftoken"));
            var oldPropertyInitialPasswordModel = this.propertyModels.FirstOrDefault(p => p.Name.Equals("password"));
            var oldPropertyConvertedPasswordModel = this.propertyModels.FirstOrDefault(p => p.Name.Equals("SFpassword"));
            var oldPropertyConvertedProxyPasswordModel = this.propertyModels.FirstOrDefault(p => p.Name.Equals("ProxyPass"));

            var passwords = new SFDCPasswords();

            // Thrown before the try, so it reaches the caller instead of being logged.
            if (oldPropertyInitialTokenModel != null && !string.IsNullOrEmpty(oldPropertyInitialTokenModel.Value))
            {
                throw new Exception(LocalizationResources.SFDCConnectionProperties_DecodePasswords);
            }

            try
            {
                // Decoding needs the blob plus both the SFpassword and sftoken targets; the
                // ProxyPass target is optional.
                if (oldPropertyInitialPasswordModel != null && oldPropertyConvertedPasswordModel != null && oldPropertyConvertedTokenModel != null && !string.IsNullOrEmpty(oldPropertyInitialPasswordModel.Value))
                {
                    // Base64 decode, read the bytes as UTF-16 text, then deserialize that XML.
                    using (TextReader reader = new StringReader(Encoding.Unicode.GetString(Convert.FromBase64String(oldPropertyInitialPasswordModel.Value))))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(reader))
                        {
                            XmlSerializer sfdcPasswordsSerializer = new XmlSerializer(typeof(SFDCPasswords));
                            // The as cast gives null for another type, which then throws on the
                            // next line and is logged below.
                            passwords = sfdcPasswordsSerializer.Deserialize(xmlReader) as SFDCPasswords;
                        }
                    }

                    oldPropertyConvertedPasswordModel.Value = passwords.SfPassword;
                    oldPropertyConvertedTokenModel.Value = passwords.token;

                    // An existing proxy password is kept unless the blob carries one.
                    if (oldPropertyConvertedProxyPasswordModel != null && passwords.ProxyPassword != null)
                    {
                        oldPropertyConvertedProxyPasswordModel.Value = passwords.ProxyPassword;
                    }

                    // Clearing the blob makes the condition above fail on later calls, so decoding
                    // happens once.
                    oldPropertyInitialPasswordModel.Value = null;
                }
            }
            catch (Exception ex)
            {
                // Decoding errors are logged and swallowed; the base evaluation still runs, and
                // the blob stays because clearing comes last.
                SFDCLogger.Error(ex.ToString(), ex);
            }

            return base.EvaluatePropertyChangeCustom(propertyModel, changedPropertyModel);
        }
    }
}
