/*
 * Connects the game to Google Play Games. Start tries a silent sign-in, each UnlockAchievement
 * method unlocks one fixed achievement id, and ShowAchievement opens the achievements screen. The
 * Play Games result events and the Achievements.ShowAchievements event are hooked in OnEnable and
 * unhooked in OnDisable, keeping the subscriptions paired with the object's enabled state. The
 * Play Games handlers have empty bodies, so sign-in and unlock results are received but change
 * nothing.
 */
using UnityEngine;
using Prime31;

public class GameServices : MonoBehaviour
{
	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		Achievements.ShowAchievements += ShowAchievement;
	}


	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
		Achievements.ShowAchievements -= ShowAchievement;
	}


	// Listen to the Play Games events so that you can respond to them appropriately
	void authenticationSucceededEvent( string param ) {
	}
	
	
	void authenticationFailedEvent( string error ) {
	}
	
	
	void unlockAchievementFailedEvent( string achievementId, string error ) {
	}
	
	
	void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked ) {
	}



	void Start()
	{
		// Silent sign-in shows no prompt, and its outcome arrives through the authentication
		// events.
		PlayGameServices.attemptSilentAuthentication();
	}

	public void UnlockAchievement1()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_1_ID", true);
	}

	public void UnlockAchievement2()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_2_ID", true);
	}

	public void UnlockAchievement3()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_3_ID", true);
	}

	public void UnlockAchievement4()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_4_ID", true);
	}

	public void UnlockAchievement5()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_5_ID", true);
	}

	public void UnlockAchievement6()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_6_ID", true);
	}

	public void UnlockAchievement7()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_7_ID", true);
	}

	public void UnlockAchievement8()
	{
		PlayGameServices.unlockAchievement ("YOUR_ACHIEVEMENT_8_ID", true);
	}



	public void ShowAchievement()
	{

		// While signed out, this call only retries silent sign-in and shows nothing; the screen
		// opens on a later call, once sign-in has succeeded.
		if( !PlayGameServices.isSignedIn() )
		{
			PlayGameServices.attemptSilentAuthentication();
		}
		else
		{
			PlayGameServices.showAchievements();
		}
	}
}
