// Achievements, leaderboards and purchases (lc), on the OpenFeint and billing stand-ins.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void Job15_awards_reach_openfeint_on_a_phone_and_names_flag_their_award()
	{
		Play.Knight();
		AchievementClass achievements = Play.Get<AchievementClass>("AchievementClass");
		// Flagging by name marks that award done and leaves ONE untouched.
		achievements.FlagAchievementCompleted("ROCKS_SMASHED_30");
		Assert.True(achievements.IsAchievementCompleted((int)awardEnum.ROCKS_SMASHED_30));
		Assert.False(achievements.IsAchievementCompleted((int)awardEnum.ONE));
		// On a phone, an award is unlocked on OpenFeint under its id and marked done.
		achievements.AwardAchievement((int)awardEnum.CHICKEN_PUNTS_5000);
		Assert.Contains("1062472", OpenFeint.unlocked);
		Assert.True(achievements.IsAchievementCompleted((int)awardEnum.CHICKEN_PUNTS_5000));
		// On WindowsPlayer, or with OpenFeint disabled, awards are neither sent nor marked, so
		// unlocked keeps its single entry.
		Application.platform = RuntimePlatform.WindowsPlayer;
		achievements.AwardAchievement((int)awardEnum.TREASURE_LOOTS_4000);
		Application.platform = RuntimePlatform.IPhonePlayer;
		OpenFeint.enabled = false;
		achievements.AwardAchievement((int)awardEnum.ROCKS_SMASHED_3000);
		Assert.Single(OpenFeint.unlocked);
		Assert.False(achievements.IsAchievementCompleted((int)awardEnum.TREASURE_LOOTS_4000) || achievements.IsAchievementCompleted((int)awardEnum.ROCKS_SMASHED_3000));
	}

	[Fact]
	public void Job16_scores_go_to_the_shared_board_their_own_board_or_nowhere()
	{
		Play.Knight();
		LeaderboardClass boards = Play.Get<LeaderboardClass>("LeaderboardClass");
		// Levels 1 and 24 post to one board and 27 to its own. Neither 25 nor 30 reaches a board,
		// and the log reports a level out of range.
		boards.SubmitHighScore(1, 100);
		boards.SubmitHighScore(24, 200);
		boards.SubmitHighScore(27, 300);
		string log = Play.Log(() =>
		{
			boards.SubmitHighScore(25, 400);
			boards.SubmitHighScore(30, 500);
		});
		Assert.Equal(new[] { 100, 200 }, OpenFeint.scores["803916"]);
		Assert.Equal(new[] { 300 }, OpenFeint.scores["803886"]);
		Assert.Equal(2, OpenFeint.scores.Count);
		Assert.Contains("levelNum out of range", log);
	}

	[Fact]
	public void Job17_android_billing_keeps_remove_ads_and_shows_the_failures()
	{
		Play.Knight();
		// The billing-supported event is logged and later shown on the options screen.
		Assert.Contains("billingSupportedEvent: True", Play.Log(() => IABAndroidManager.RaiseBillingSupported(true)));
		Play.Click("Options");
		Assert.True(Play.Shows("Store: billing supported"));
		// Only remove_ads is stored; an unknown product logs an error and stores nothing.
		IABAndroidManager.RaisePurchaseSucceeded("remove_ads");
		Assert.Equal(1, PlayerPrefs.GetInt("remove_ads"));
		IABAndroidManager.RaisePurchaseSucceeded("gold");
		Assert.Contains(Debug.errors, e => e.Contains("Coudn't find correct productIdentifier: gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		// Each failure event shows its own message in the next frame.
		IABAndroidManager.RaisePurchaseCancelled("remove_ads");
		ShowsNext("Purchase Cancelled. Please Try Again");
		IABAndroidManager.RaisePurchaseFailed("remove_ads");
		ShowsNext("Purchase Failed. Please Try Again");
		IABAndroidManager.RaiseTransactionRestoreFailed("offline");
		ShowsNext("Restore Failed");
	}

	[Fact]
	public void Job18_ios_keeps_the_unlock_and_shows_failures_and_logs_the_products()
	{
		Play.Knight();
		// One frame runs before the first iOS event is raised.
		Scene.Run(1);
		StoreKitManager.RaisePurchaseSuccessful("LC_unlock", "receipt", 1);
		Assert.Equal(1, PlayerPrefs.GetInt("LC_unlock"));
		ShowsNext("Purchase successful. \u0010The Princess sends many XOXO's");
		StoreKitManager.RaisePurchaseFailed("declined");
		ShowsNext("Purchase Failed");
		StoreKitManager.RaisePurchaseCancelled("user");
		ShowsNext("Purchase Cancelled");
		StoreKitManager.RaiseReceiptValidationFailed("bad");
		ShowsNext("Uh oh, we couldn't validate your receipt");
		// The received product list is logged with its count and each product's id, title and
		// price.
		string log = Play.Log(() => StoreKitManager.RaiseProductListReceived(new List<StoreKitProduct>
		{
			new StoreKitProduct { productIdentifier = "LC_unlock", title = "Unlock", price = "0.99" }
		}));
		Assert.Contains("total productsReceived: 1", log);
		Assert.Contains("LC_unlock: Unlock, 0.99", log);
	}

	/// <summary>The message the HUD was given shows on the screen in the next frame.</summary>
	static void ShowsNext(string message)
	{
		Scene.Run(1);
		// The message doubles as the failure text, so a failing check names what was missing.
		Assert.True(Play.Shows(message), message);
	}
}
