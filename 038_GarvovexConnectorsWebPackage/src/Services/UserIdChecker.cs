/*
 * Checks that a user id is present: it throws QwcException if the id is null, blank or the QVX
 * marker for a missing user, and otherwise returns it unchanged.
 */
using APIConnectorInterfaces.Exceptions;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Services
{
    public static class UserIdChecker
    {
        public static string Check(string userId)
        {
            if (string.IsNullOrWhiteSpace(userId) || userId == QvxRequest.UserIdNotPassed)
            {
                throw new QwcException("UserId was not in QVX message.");
            }

            return userId;
        }
    }
}
