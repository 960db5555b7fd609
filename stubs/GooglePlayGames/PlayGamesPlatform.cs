// Stand-in for Google Play Games sign-in (a sign-in service, which can't be reached here): a
// stand-in player who is signed in, until a test signs it out.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public bool SignedIn = true;

        public bool IsAuthenticated()
        {
            return SignedIn;
        }
    }
}
