/*
 * Turns an exception from a gRPC render request into a message for the user. A null exception
 * gives the generic text. Otherwise the exception message is checked for four known error codes in
 * a fixed order, and the first match picks a message naming the code and the errorReference to
 * search for in the renderer log. Messages with no known code get a short fallback without the
 * reference.
 */
using SelneTro.Logging;
using System;

namespace Garvovex.Printing.Sense.Mashup
{
    public static class RenderingErrorMessages
    {
        public static string RenderingErrorMessage(Exception e, Guid errorReference)
        {
            var msg = "Generic error during GRPC request. ";
            if (e != null)
            {
                msg = "Error during GRPC request.";
                // Order matters: a message holding both this code and SENSE_JS_RENDER_TIMEOUT is
                // reported as this one.
                if (e.Message.Contains("ErrorMaxJsAttemptsExceededResult"))
                {
                    msg = $"Error 'ErrorMaxJsAttemptsExceededResult'. Rendering of image failed or timed out. For futher details, check '{errorReference}' in nprinting_engine_cef.log. ";
                }
                else if (e.Message.Contains("SENSE_JS_PAINT_COVER_POINTS_TIMEOUT"))
                {
                    msg = $"Error 'SENSE_JS_PAINT_COVER_POINTS_TIMEOUT'. Rendering of image failed or timed out. For futher details, check '{errorReference}' in nprinting_engine_cef.log. ";
                }
                else if (e.Message.Contains("CEF_ON_JS_ERROR_MESSAGE_RECEIVED"))
                {
                    msg = $"Error 'CEF_ON_JS_ERROR_MESSAGE_RECEIVED'. Image failed to render due to a JavaScript error. For futher details, check '{errorReference}' in nprinting_engine_cef.log. ";
                }
                else if (e.Message.Contains("SENSE_JS_RENDER_TIMEOUT"))
                {
                    msg = $"Error 'SENSE_JS_RENDER_TIMEOUT'. Rendering of image timed out. For futher details, check '{errorReference}' in nprinting_engine_cef.log. ";
                }
            }

            return msg;
        }
    }
}
