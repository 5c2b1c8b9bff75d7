// Stand-in for Firebase's core (namespace Firebase): the app object. There is no Firebase
// project or device here; the app only exists so that the other stand-ins have their home.
namespace Firebase
{
    public sealed class FirebaseApp
    {
        static readonly FirebaseApp defaultInstance = new FirebaseApp("[DEFAULT]");

        FirebaseApp(string name) { Name = name; }

        /// <summary>The app that the game uses.</summary>
        public static FirebaseApp DefaultInstance { get { return defaultInstance; } }

        public string Name { get; private set; }
    }
}
