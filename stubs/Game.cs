// Stand-in for the game's own assemblies.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LBoL.Base;
using LBoL.ConfigData;
using LBoL.Core.Battle;
using LBoL.Core.Cards;
using LBoL.Core.StatusEffects;
using LBoL.Core.Units;

namespace LBoL.Base
{
	public enum StackType
	{
		Add
	}

	public struct ManaGroup
	{
	}
}

namespace LBoL.ConfigData
{
	public class StatusEffectConfig
	{
		public static Dictionary<string, StatusEffectConfig> Table { get; } = new();
		public bool HasLevel;
		public bool IsStackable;
		public StackType CountStackType;

		public static StatusEffectConfig FromId(string id) =>
			Table.TryGetValue(id, out var config) ? config : Table[id] = new StatusEffectConfig();
	}

	public class CardConfig
	{
		public static Dictionary<string, CardConfig> Table { get; } = new() { ["HuoliQuankai"] = new CardConfig { Value1 = 2 } };
		public int Value1;
	}
}

namespace LBoL.Core
{
	public class Interaction
	{
	}

	public class UnitSelector
	{
	}

	public class BattleAction(Action resolve)
	{
		internal Action Resolve { get; } = resolve;
	}

	public static class Library
	{
		public static Dictionary<string, Dictionary<string, string>> Texts { get; } = new();
		public static Dictionary<string, Type> CardTypes { get; } = new();

		public static Card CreateCard(string id) => (Card)Activator.CreateInstance(CardTypes[id]);
	}
}

namespace LBoL.Core.Battle
{
	public class BattleController
	{
		public Unit Player { get; } = new();

		public void PlayCard(Card card)
		{
			card.Battle = this;
			foreach (var action in card.GetActions())
				action.Resolve();
		}
	}
}

namespace LBoL.Core.Units
{
	public class Unit
	{
		public List<StatusEffect> StatusEffects { get; } = new();

		public T GetStatusEffect<T>() where T : StatusEffect => (T)StatusEffects.Find(e => e is T);

		public bool TryAddStatusEffect(StatusEffect effect)
		{
			var existing = StatusEffects.Find(e => e.GetType() == effect.GetType());
			if (existing == null)
			{
				effect.Owner = this;
				StatusEffects.Add(effect);
			}
			else if (StatusEffectConfig.FromId(effect.Id) is { IsStackable: true, HasLevel: true })
				existing.Level += effect.Level;
			else
				return false;
			return true;
		}
	}
}

namespace LBoL.Core.StatusEffects
{
	public class StatusEffect
	{
		public string Id => GetType().Name;
		public Unit Owner { get; internal set; }
		public int Level;
	}

	// NoInlining, so that Harmony's patches take.
	public sealed class Burst : StatusEffect
	{
		public bool ForceNotShowNumber { [MethodImpl(MethodImplOptions.NoInlining)] get => true; }
		public int DamageRate { [MethodImpl(MethodImplOptions.NoInlining)] get => Owner?.GetStatusEffect<BurstUpgrade>() != null ? 3 : 2; }
	}

	public sealed class BurstUpgrade : StatusEffect
	{
	}

	public sealed class Charging : StatusEffect
	{
	}
}

namespace LBoL.Core.Cards
{
	public abstract class Card
	{
		public string Id => GetType().Name;
		public BattleController Battle { get; internal set; }
		public bool IsUpgraded;
		public int Value1 => CardConfig.Table[Id].Value1;

		/// <summary>
		/// The real game passes the chosen target, the mana paid and the interaction, but here they
		/// are always null or default.
		/// </summary>
		internal IEnumerable<BattleAction> GetActions() => Actions(null, default, null);

		protected virtual IEnumerable<BattleAction> Actions(UnitSelector selector, ManaGroup consumingMana, Interaction precondition) => [];

		/// <summary>
		/// Only level reaches the effect here; the game's BuffAction also hands duration, limit,
		/// count and occupationTime to the status effect it applies.
		/// </summary>
		protected BattleAction BuffAction<T>(int level, int duration, int limit, int count, float occupationTime) where T : StatusEffect, new() =>
			new(() => Battle.Player.TryAddStatusEffect(new T { Level = level }));
	}
}
