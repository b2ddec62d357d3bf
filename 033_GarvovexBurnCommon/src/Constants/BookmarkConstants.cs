/*
 * Names of two bookmarks, kept in public static fields that can be reassigned.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class BookmarkConstants
    {
        public static string NavigateBookmark = "NavigateBookmark";
        public static string CancelHandledBookmark = "CancelHandledBookmark";
    }
}
