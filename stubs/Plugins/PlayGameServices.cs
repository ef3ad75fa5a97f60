// Stand-in for the Prime31 Play Game Services plug-in: the sign-in service can't be had here. A local
// player signs in, and unlocked achievements are kept for the run.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
        public static Action<string, bool> unlockAchievementSucceededEvent;
        public static Action<string, string> unlockAchievementFailedEvent;
    }

    public static class PlayGameServices
    {
        static bool signedIn;
        static readonly List<string> unlocked = new List<string>();

        /// <summary>
        /// Signs in at once and raises the success event before returning, whereas the real Play
        /// Games sign-in answers later through its events.
        /// </summary>
        public static void attemptSilentAuthentication()
        {
            signedIn = true;
            GPGManager.authenticationSucceededEvent?.Invoke("local player");
        }

        public static bool isSignedIn() => signedIn;

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            if (!signedIn)
            {
                GPGManager.unlockAchievementFailedEvent?.Invoke(achievementId, "not signed in");
                return;
            }
            bool newlyUnlocked = !unlocked.Contains(achievementId);
            if (newlyUnlocked)
                unlocked.Add(achievementId);
            GPGManager.unlockAchievementSucceededEvent?.Invoke(achievementId, newlyUnlocked);
        }

        public static void showAchievements()
        {
            Console.WriteLine("Play Games: achievements unlocked: " + string.Join(", ", unlocked));
        }

        public static void showShareDialog(string prepopulatedText, string urlToShare)
        {
            Console.WriteLine("Play Games: share dialog \"" + prepopulatedText + "\" " + urlToShare);
        }
    }
}
