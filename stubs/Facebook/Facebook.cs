// Stand-in for the Facebook SDK for Unity: only the namespace the game imports (Facebook.Unity); nothing is called.
namespace Facebook.Unity
{
    public static class FB
    {
    }
}
