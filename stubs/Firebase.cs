// Stand-in for the Firebase app and its Unity editor extension (Firebase, Firebase.Unity.Editor),
// which can't be had here. A database URL is only recorded: the database is the file of
// Firebase.Database.cs, never a server.
namespace Firebase
{
    public class AppOptions
    {
        public string DatabaseUrl { get; set; }
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public AppOptions Options { get; } = new AppOptions();
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
        {
            app.Options.DatabaseUrl = databaseUrl;
        }
    }
}
