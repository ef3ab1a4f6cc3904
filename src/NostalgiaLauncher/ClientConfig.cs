/*
 * Gives the launcher its remote download addresses, the hiscores query prefix and local paths, all
 * rooted in a per-user folder under the profile directory holding the version file and client jar.
 */
using System;
using System.IO;

namespace NostalgiaLauncher
{
    public static class ClientConfig
    {
        public static string ClientVersionUrl => "https://www.classicclient.example/version.txt";
        public static string ClientJarUrl => "https://www.classicclient.example/NostalgiaClient.jar";
        // The escaped player name is appended; the site answers one rank,name,level,experience line a skill.
        public static string HiscoresUrl => "https://www.classicclient.example/hiscores.txt?player=";

        /// <summary>
        /// Recomputed on every access from the current user's profile, so the dependent paths
        /// follow it.
        /// </summary>
        public static string ClientSystemFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "2006Nostalgia");

        public static string ClientVersionFile =>
            Path.Combine(ClientSystemFolder, "version.txt");

        public static string ClientJarPath =>
            Path.Combine(ClientSystemFolder, "NostalgiaClient.jar");
    }
}
