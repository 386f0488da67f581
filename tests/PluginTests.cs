/*
 * Tests the plugin against the stub game. The field initializer makes a new plugin for each test,
 * and Dispose destroys it, so patches are applied and removed around every test. Play starts a
 * fresh battle and plays HuoliQuankai once per id, using the id only to decide whether that copy
 * is upgraded. Levels prints the player's effects in the order they were first added.
 */
using System.Linq;
using AddWatermark;
using BepInEx.Bootstrap;
using LBoL.Core;
using LBoL.Core.Battle;
using LBoL.Core.StatusEffects;
using LBoL.Core.Units;
using lvalonburst;
using UnityEngine;
using Xunit;

// One class, so the tests run in turn: Harmony's patches are global.
public class PluginTests : System.IDisposable
{
	/// <summary>
	/// Play only compares ids against Upgraded, so the card it creates is always Card.
	/// </summary>
	private const string Card = "HuoliQuankai", Upgraded = "HuoliQuankai+";
	private readonly BepinexPlugin plugin = new GameObject().AddComponent<BepinexPlugin>();

	public void Dispose() => Object.Destroy(plugin);

	private static Unit Play(params string[] ids)
	{
		var battle = new BattleController();
		foreach (var id in ids)
		{
			var card = Library.CreateCard(Card);
			card.IsUpgraded = id == Upgraded;
			battle.PlayCard(card);
		}
		return battle.Player;
	}

	private static string Levels(params string[] ids) => string.Join(", ", Play(ids).StatusEffects.Select(e => $"{e.Id} {e.Level}"));

	[Fact]
	public void StackByLevel()
	{
		// One Card gives BurstUpgrade 1 and Charging 2, and each upgraded copy gives BurstUpgrade
		// 1 and Burst 1. So 1+1+1 = 3 and 1+1 = 2 stack by level. Charging stays at 2, because a
		// second Charging is refused rather than added.
		Assert.Equal("BurstUpgrade 3, Charging 2, Burst 2", Levels(Card, Upgraded, Upgraded));
		Assert.Equal("BurstUpgrade 2, Charging 2", Levels(Card, Card));
	}

	[Fact]
	public void CardLogic()
	{
		Assert.Equal("BurstUpgrade 1, Charging 2", Levels(Card));
		Assert.Equal("BurstUpgrade 1, Burst 1", Levels(Upgraded));
	}

	[Fact]
	public void Texts()
	{
		Assert.Equal("Burst", Library.Texts["Burst"]["Name"]);
		Assert.Contains("{Value1}", Library.Texts[Card]["Description"]);
		Assert.False(Library.Texts.ContainsKey("BurstUpgrade"));
	}

	[Fact]
	public void DamageRateAndLevelShown()
	{
		var burst = Play(Card, Upgraded, Upgraded).GetStatusEffect<Burst>();
		// Burst is at level 2 with BurstUpgrade present. With the plugin loaded the rate is 6,
		// where the unpatched getter gives 3 (see Unload). A Burst with no owner gives 2.
		Assert.Equal(6, burst.DamageRate);
		Assert.False(burst.ForceNotShowNumber);
		Assert.Equal(2, new Burst { Level = 2 }.DamageRate);
	}

	[Fact]
	public void Watermark()
	{
		// Active is never reset in the stub, so this holds only while no earlier plugin in the run
		// has seen the GUID. Clearing the table keeps later plugins from seeing it.
		Assert.False(API.Active);
		Chainloader.PluginInfos["neo.lbol.tools.watermark"] = new PluginInfo();
		new GameObject().AddComponent<BepinexPlugin>();
		Chainloader.PluginInfos.Clear();
		Assert.True(API.Active);
	}

	[Fact]
	public void Unload()
	{
		var burst = Play(Upgraded, Upgraded).GetStatusEffect<Burst>();
		// Destroy sends OnDestroy at once, so the same Burst is read unpatched: 3 because
		// BurstUpgrade is present, and the level is hidden again.
		Object.Destroy(plugin);
		Assert.Equal(3, burst.DamageRate);
		Assert.True(burst.ForceNotShowNumber);
	}
}
