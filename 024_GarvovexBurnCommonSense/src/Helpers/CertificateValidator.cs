/*
 * Checks and removes the SelneTro certificates in the certificate store and turns each outcome
 * into localized validation messages for the installer flow. Store lookups and deletions use
 * services resolved from the Autofac singleton container. Both private helpers log and swallow
 * exceptions, returning an empty list or null instead of throwing. The removal path deletes first
 * and only afterwards reads the store again, to decide for each deletion result whether to report
 * success or failure. Message texts come from the resource handler, and the node flag set at
 * construction picks between the central and rim wording.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Entities;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Common.Sense.Ioc;
using SelneTro.Communication.Security.Certificates;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class CertificateValidator : ICertificateValidator
    {
        private readonly IFlowTools _flowTools;
        /// <summary>
        /// Set once per instance; it picks the central-node or rim-node wording for the
        /// recreate-needed message.
        /// </summary>
        private readonly bool _isCentralNode;

        public CertificateValidator(IFlowTools flowTools, bool isCentralNode)
        {
            _flowTools = flowTools;
            _isCentralNode = isCentralNode;
        }

        public List<ValidationMessageEntity> ValidateSelneTroRootCertificates()
        {
            // The central-node text is the default and is replaced only when the node flag is
            // false.
            string message = _flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RECREATE_NEEDED_CENTRAL_NODE_TEXT");
            if (!_isCentralNode) message = _flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RECREATE_NEEDED_RIM_NODE_TEXT");

            List<ValidationMessageEntity> validationMessages = new List<ValidationMessageEntity>();

            IList<DotNetCert> selneTroRootCertificatesFromCertificateStore = GetSelneTroCertificates(CertType.Root);
            // Any() short-circuits, so the certificate manager is asked only when root
            // certificates exist. An empty list produces no message at all, and a failed lookup
            // also returns an empty list.
            if (selneTroRootCertificatesFromCertificateStore.Any() && !_flowTools.CertificateManager.GetCertificateBasicConstraintsCriticalExtensionValueBySubjectName(selneTroRootCertificatesFromCertificateStore))
            {
                // At most one message is produced. The help link's pre-text, text and URL are
                // separate resources.
                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                {
                    ExitCode = ExitCodes.InvalidCertificateFoundExceptionConfiguration,
                    MessageType = MessageTypeEnum.Error,
                    Message = message,
                    LinkEntity = new ValidationMessageLinkEntity()
                                    {
                                        PreLinkText = _flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RECREATE_NEEDED_PRE_LINK_TEXT"),
                                        LinkText = _flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RECREATE_NEEDED_LINK_TEXT"),
                                        LinkUrl = _flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_RECREATE_NEEDED_LINK_URL")
                                    }
                };

                validationMessages.Add(validationMessage);
            }

            return validationMessages;
        }

        /// <summary>
        /// Yields one message per deletion result, or a single message when no results came back.
        /// With all set, certType only appears in the log line, and every Sense certificate is
        /// targeted.
        /// </summary>
        public List<ValidationMessageEntity> RemoveSelneTroCertificates(CertType certType, bool all)
        {
            List<ValidationMessageEntity> validationMessages = new List<ValidationMessageEntity>();

            List<DeleteCertificateResult> deleteCertificateResults = DeleteSelneTroCertificates(certType, all);
            // Null means the deletion threw. Null and an empty list both fall through to the
            // single NoCertificatesFound message at the end.
            if (deleteCertificateResults != null && deleteCertificateResults.Any())
            {
                foreach (DeleteCertificateResult deleteCertificateResult in deleteCertificateResults)
                {
                    // A successful result is not taken at its word: the store is queried again,
                    // and the message depends on what remains.
                    if (deleteCertificateResult.Result == ResultEnum.Success)
                    {
                        if (all)
                        {
                            // Both Sense and Root certificates must be gone. All deletions have
                            // already finished, so every successful result sees the same store.
                            // For example, three successes with one root certificate left give
                            // three error messages, one per subject.
                            if (GetSelneTroCertificates(CertType.Sense).Count == 0 && GetSelneTroCertificates(CertType.Root).Count == 0)
                            {
                                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                                {
                                    ExitCode = ExitCodes.Success,
                                    MessageType = MessageTypeEnum.Info,
                                    Message = string.Format(_flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_WAS_REMOVED_TEXT"), deleteCertificateResult.Subject)
                                };

                                validationMessages.Add(validationMessage);
                            }
                            else
                            {
                                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                                {
                                    ExitCode = ExitCodes.InvalidCertificateFoundExceptionConfiguration,
                                    MessageType = MessageTypeEnum.Error,
                                    Message = string.Format(_flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_COULD_NOT_BE_REMOVED_TEXT"), deleteCertificateResult.Subject, deleteCertificateResult.ErrorMessage)
                                };

                                validationMessages.Add(validationMessage);
                            }
                        }
                        else
                        {
                            // Only the requested type is checked here, so certificates of other
                            // types may remain without failing.
                            if (GetSelneTroCertificates(certType).Count == 0)
                            {
                                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                                {
                                    ExitCode = ExitCodes.Success,
                                    MessageType = MessageTypeEnum.Info,
                                    Message = string.Format(_flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_WAS_REMOVED_TEXT"), deleteCertificateResult.Subject)
                                };

                                validationMessages.Add(validationMessage);
                            }
                            else
                            {
                                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                                {
                                    ExitCode = ExitCodes.InvalidCertificateFoundExceptionConfiguration,
                                    MessageType = MessageTypeEnum.Error,
                                    Message = string.Format(_flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_COULD_NOT_BE_REMOVED_TEXT"), deleteCertificateResult.Subject, deleteCertificateResult.ErrorMessage)
                                };

                                validationMessages.Add(validationMessage);
                            }
                        }
                    }
                    else
                    {
                        // A failed deletion always reports an error with its subject and error
                        // text, whatever the store now holds.
                        ValidationMessageEntity validationMessage = new ValidationMessageEntity
                        {
                            ExitCode = ExitCodes.InvalidCertificateFoundExceptionConfiguration,
                            MessageType = MessageTypeEnum.Error,
                            Message = string.Format(_flowTools.ResourceHandler.GetStringResource("INVALID_CERTIFICATE_COULD_NOT_BE_REMOVED_TEXT"), deleteCertificateResult.Subject, deleteCertificateResult.ErrorMessage)
                        };

                        validationMessages.Add(validationMessage);
                    }
                }
            }
            else
            {
                // The Undefined type and its own exit code tell callers that nothing came back
                // from the deletion, rather than that a deletion failed.
                ValidationMessageEntity validationMessage = new ValidationMessageEntity
                {
                    ExitCode = ExitCodes.InvalidCertificateFoundExceptionNoCertificatesFound,
                    MessageType = MessageTypeEnum.Undefined,
                    Message = _flowTools.ResourceHandler.GetStringResource("INVALID_ROOT_CERTIFICATE_REMOVE_UNKNOWN_ERROR_TEXT")
                };

                validationMessages.Add(validationMessage);
            }

            return validationMessages;
        }

        /// <summary>
        /// Returns null, not an empty list, when resolving the deleter or deleting throws; the
        /// exception is only logged.
        /// </summary>
        private List<DeleteCertificateResult> DeleteSelneTroCertificates(CertType certType, bool all)
        {
            _flowTools.BurnLogger.AppendToLog(string.Format("Deleting Garvovex Sense certificate type: {0}. All certificates: {1}.", certType.ToString(), all));

            try
            {
                // Resolved from the shared container on every call instead of being passed in
                // through the constructor.
                ICertificateDeleter certificateDeleter = Singleton<AutofacHelperSingleton>.Instance.GetObject<ICertificateDeleter>();

                if (all)
                {
                    // ToList enumerates the results inside the try, so an exception raised during
                    // enumeration is also caught and logged.
                    return certificateDeleter.DeleteAllSenseCertificates().ToList();
                }
                else
                {
                    return certificateDeleter.DeleteCertificates(certType).ToList();
                }
            }
            catch (System.Exception ex)
            {
                _flowTools.BurnLogger.AppendToLog("Exception when trying to delete certificates. Details: " + ex.Message + ".");
            }

            return null;
        }

        /// <summary>
        /// Starts with an empty list, which is returned unchanged if resolving CertUtil or the
        /// search throws. Callers therefore see a failed lookup as an empty store.
        /// </summary>
        private IList<DotNetCert> GetSelneTroCertificates(CertType certType)
        {
            IList<DotNetCert> certificates = new List<DotNetCert>();

            _flowTools.BurnLogger.AppendToLog("Get all Garvovex Sense " + certType.ToString() + " certificates.");

            try
            {
                CertUtil certUtil = Singleton<AutofacHelperSingleton>.Instance.GetObject<CertUtil>();
                certificates = certUtil.FindAllSenseCerts(certType, false);
            }
            catch (System.Exception ex)
            {
                _flowTools.BurnLogger.AppendToLog("Exception when trying to get all Garvovex Sense " + certType.ToString() + " certificates. Details: " + ex.Message + ".");
            }

            return certificates;
        }
    }
}
