// Stand-in for the Facebook SDK: the game imports Facebook and Facebook.Unity and calls nothing, so
// one empty type makes both namespaces exist.
namespace Facebook.Unity
{
    public static class FacebookSdk { }
}
