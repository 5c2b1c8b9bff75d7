// Stand-in for Firebase's core (namespace Firebase): the game names the namespace but calls nothing
// of it, so it holds only the app's type. There is no Firebase project or device here.
namespace Firebase
{
    public sealed class FirebaseApp
    {
    }
}
