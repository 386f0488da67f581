// The host's part: start the plugin, play the cards named, unload the plugin.
#:project src/lvalonburst.csproj
#:property PublishAot=false
using BepInEx.Bootstrap;
using LBoL.Core;
using LBoL.Core.Battle;
using LBoL.Core.StatusEffects;
using lvalonburst;
using UnityEngine;

// The loader's table gets the watermark plugin's GUID before the plugin is created, because the
// Watermark test shows that creating the plugin with that entry present is what activates the
// watermark.
if (args.Contains("--watermark"))
	Chainloader.PluginInfos["neo.lbol.tools.watermark"] = new PluginInfo();
// In the stub, AddComponent sends Awake straight away, so the plugin's setup has run before the
// next line reads the watermark flag.
var plugin = new GameObject().AddComponent<BepinexPlugin>();
Console.WriteLine($"Watermark active: {AddWatermark.API.Active}");
var battle = new BattleController();
foreach (var id in args.Where(a => a != "--watermark"))
{
	// A trailing '+' marks an upgraded card: "HuoliQuankai+" creates HuoliQuankai and sets
	// IsUpgraded to true.
	var card = Library.CreateCard(id.TrimEnd('+'));
	card.IsUpgraded = id.EndsWith("+");
	battle.PlayCard(card);
	Console.WriteLine($"{id} ({Library.Texts[card.Id]["Name"]}): {string.Join(", ", battle.Player.StatusEffects.Select(e => $"{e.Id} {e.Level}"))}");
}
var burst = battle.Player.GetStatusEffect<Burst>();
if (burst != null)
{
	Console.WriteLine($"{Library.Texts[burst.Id]["Name"]}: damage rate {burst.DamageRate}, level shown: {!burst.ForceNotShowNumber}");
	// In the stub, Destroy sends OnDestroy at once, so the same Burst is read again after the
	// plugin unloads; the tests expect rate 3 and a hidden level then.
	UnityEngine.Object.Destroy(plugin);
	Console.WriteLine($"Unloaded: damage rate {burst.DamageRate}, level shown: {!burst.ForceNotShowNumber}");
}
