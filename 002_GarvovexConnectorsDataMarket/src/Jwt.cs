/*
 * Turns a signed JWT into DataMarketLicenseDetails. The static constructor builds the verification
 * key once from the PublicKeyHex setting: the hex length picks the curve, a blob header is put in
 * front, and the blob becomes a JSON web key. MakeLicenseDetails validates the token with that key
 * and reads its subscriptions, its username and an optional customerID. It maps each subscription
 * code to packages through a map read lazily from the SubscriptionCodeToPackageList setting. A
 * token that fails validation still yields details, with no packages.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.DataMarket.JSON.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Cryptography;

namespace Garvovex.Connectors.DataMarket
{
    public class Jwt
    {
        /// <summary>
        /// Loaded on first access to the property below and kept afterwards; later changes to the
        /// setting are not read again.
        /// </summary>
        private static IDictionary<string, List<string>> _subscriptionCodeToPackageList;

        public static IDictionary<string, List<string>> SubscriptionCodeToPackageList
        {
            get
            {
                if (_subscriptionCodeToPackageList == null)
                {
                    string jsonText = Properties.Settings.Default.SubscriptionCodeToPackageList;
                    // A null setting gives an empty map, so every code is then logged as
                    // unrecognized.
                    _subscriptionCodeToPackageList = jsonText == null ?
                        new Dictionary<string, List<string>>() :
                        JsonConvert.DeserializeObject<IDictionary<string, List<string>>>(jsonText);
                }

                return _subscriptionCodeToPackageList;
            }
        }

        private static readonly log4net.ILog Log = LoggingService.GetLog();
        private static readonly SecurityKey EcdsaKey;

        static Jwt() {
            string pubKeyBytesHex = Properties.Settings.Default.PublicKeyHex;
            string pubKeyASNHeaderHex;
            // The hex holds X and then Y at two digits per byte: P-256 gives 2 × 32 × 2 = 128
            // characters, P-384 gives 192 and P-521 gives 264.
            switch (pubKeyBytesHex.Length) {
                case 2 * 32 * 2:
                    // We now know the key is of type ECC P-256 (nistp256, secp256r1, prime256v1)
                    pubKeyASNHeaderHex = "45435331" + // "ECS1": magic
                        "20000000";  // key size: 32 bytes
                    break;
                case 2 * 48 * 2:
                    // We now know the key is of type ECC P-384 (nistp384, secp384r1, prime384v1)
                    pubKeyASNHeaderHex = "45435333" + // "ECS3": magic
                        "30000000";  // key size: 48 bytes
                    break;
                case 2 * 66 * 2:
                    // We now know the key is of type ECC P-521 (nistp521, secp521r1, prime521v1)
                    pubKeyASNHeaderHex = "45435335" + // "ECS5": magic
                        "42000000";  // key size: 66 bytes
                    break;
                default:
                    // Any other length, or a null setting that throws on Length, fails the static
                    // constructor, and every later use of Jwt then throws
                    // TypeInitializationException.
                    throw new System.ApplicationException(string.Format(
                        "Bad keyBytesHex of length {0}: {1}", pubKeyBytesHex.Length, pubKeyBytesHex));
            }
            // The 8-digit header adds 4 magic bytes and a 4-byte size, so a P-256 blob is 8 + 64 =
            // 72 bytes.
            byte[] pubKey = HexToByteArray(pubKeyASNHeaderHex + pubKeyBytesHex);
            EcdsaKey = EccPublicBlobToJsonWebKey(pubKey);
        }

        /// <summary>
        /// The served token library reads an EC public key as a JSON web key (curve, X, Y); the blob
        /// holds its key size at byte 4 (little-endian), then X and Y of that size.
        /// </summary>
        private static JsonWebKey EccPublicBlobToJsonWebKey(byte[] blob) {
            int size = BitConverter.ToInt32(blob, 4);
            // Sizes other than 32 and 48 become P-521, though the constructor only makes 32, 48 or
            // 66; Y takes every byte after X.
            return new JsonWebKey {
                Kty = "EC",
                Crv = size == 32 ? "P-256" : size == 48 ? "P-384" : "P-521",
                X = Base64UrlEncoder.Encode(blob.Skip(8).Take(size).ToArray()),
                Y = Base64UrlEncoder.Encode(blob.Skip(8 + size).ToArray())
            };
        }

        private static byte[] HexToByteArray(string hex) {
            // Reads pairs of digits, so "0a1B" gives {0x0A, 0x1B}; an odd trailing digit is
            // dropped, and a pair that is not hex throws FormatException.
            return Enumerable.Range(0, hex.Length/2).Select(x => Convert.ToByte(hex.Substring(x*2, 2), 16)).ToArray();
        }

        public static DataMarketLicenseDetails MakeLicenseDetails(string jwt)
        {
            JwtSecurityTokenHandler jsth = new JwtSecurityTokenHandler();
            string username;
            string customerID = null;
            IEnumerable subs;
            try
            {
                // Checks other than audience, issuer and key keep their TokenValidationParameters
                // defaults.
                TokenValidationParameters tvp = new TokenValidationParameters();
                // Audience is not checked; the issuer must be "GarvovexCloud" and the signature must
                // match EcdsaKey.
                tvp.ValidateAudience = false;
                tvp.ValidIssuer = "GarvovexCloud";
                tvp.IssuerSigningKey = EcdsaKey;

                SecurityToken validatedToken;
                jsth.ValidateToken(jwt, tvp, out validatedToken);
                JwtSecurityToken decodedJWT = (JwtSecurityToken)validatedToken;
                // Only SecurityTokenException is caught, so a token missing subscriptions or
                // username, or one whose claims have another shape, throws out of this method.
                subs = (IEnumerable)decodedJWT.Payload["subscriptions"];
                username = (string)decodedJWT.Payload["username"];
                if (decodedJWT.Payload.ContainsKey("customerID"))
                {
                    customerID = decodedJWT.Payload["customerID"] as string;
                }
            }
            catch (SecurityTokenException ste)
            {
                // The result is still built, with no subscriptions, a null username and the
                // fallback customerID.
                Log.Error("Token did not validate", ste);
                subs = new ArrayList();
                username = null;
            }
            return MakeDataMarketLicenseDetailsFromJwt(subs, username, customerID);
        }

        private static DataMarketLicenseDetails MakeDataMarketLicenseDetailsFromJwt(IEnumerable subs, string username, string customerID)
        {
            List<string> pkgList = new List<string>();
            List<string> missingSubscriptionCodes = new List<string>();
            if (customerID == null)
            {
                // Tokens without customerID fall back to "GarvovexCloud".
                customerID = "GarvovexCloud";
            }
            
            // Entries of any other type are skipped without a warning.
            foreach (IDictionary<string, JToken> subscription in subs.OfType<IDictionary<string, JToken>>())
            {
                string subCode = subscription["subsLevel"].ToString();
                if (SubscriptionCodeToPackageList.ContainsKey(subCode))
                {
                    // Repeats are kept: with a map {A: [P1, P2]} and codes A, A, B, the packages
                    // are P1, P2, P1, P2, and B is logged.
                    pkgList.AddRange(SubscriptionCodeToPackageList[subCode]);
                }
                else
                {
                    missingSubscriptionCodes.Add(subCode);
                }
            }
            if (missingSubscriptionCodes.Any())
            {
                Log.WarnFormat("Unrecognized subscription codes in Jwt: {0}",
                    string.Join(", ", missingSubscriptionCodes));
            }

            return new DataMarketLicenseDetails
            {
                customerID = customerID,
                packages = pkgList.ToArray(),
                username = username,
                termsAcceptance = new DataMarketLicenseTermsAcceptance()
            };
        }
    }
}
