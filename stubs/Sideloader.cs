// Stand-in for the entity sideloader, which registers a plugin's entities with the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LBoL.ConfigData;
using LBoL.Core;
using LBoLEntitySideloader.Attributes;
using LBoLEntitySideloader.Entities;
using LBoLEntitySideloader.Resource;
using UnityEngine;
using YamlDotNet.Serialization;

namespace LBoLEntitySideloader
{
	public class IdContainer
	{
		private string id;

		public static implicit operator IdContainer(string id) => new() { id = id };

		public static explicit operator string(IdContainer container) => container.id;
	}

	public class TemplateSequenceTable
	{
		public TemplateSequenceTable(int start)
		{
		}
	}

	public static class EntityManager
	{
		// NoInlining keeps the calling assembly the plugin's.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterSelf()
		{
			foreach (var type in Assembly.GetCallingAssembly().GetTypes())
			{
				if (type.GetCustomAttribute<EntityLogicAttribute>() is { } logic)
					Library.CardTypes[(string)Create(logic.DefinitionType).GetId()] = type;
				if (type.IsAbstract || !type.IsSubclassOf(typeof(EntityDefinition)))
					continue;
				var definition = Create(type);
				var id = (string)definition.GetId();
				if (Overwrites(type, "LoadLocalization"))
					Library.Texts[id] = definition.LoadLocalization().Texts;
				if (!Overwrites(type, "MakeConfig"))
					continue;
				if (definition is StatusEffectTemplate statusEffect)
					StatusEffectConfig.Table[id] = statusEffect.MakeConfig();
				else if (definition is CardTemplate card)
					CardConfig.Table[id] = card.MakeConfig();
			}
		}

		private static EntityDefinition Create(Type type) => (EntityDefinition)Activator.CreateInstance(type);

		private static bool Overwrites(Type type, string method) => !type.GetMethod(method).IsDefined(typeof(DontOverwriteAttribute));
	}
}

namespace LBoLEntitySideloader.Attributes
{
	public class OverwriteVanillaAttribute : Attribute
	{
	}

	public class DontOverwriteAttribute : Attribute
	{
	}

	public class EntityLogicAttribute(Type definitionType) : Attribute
	{
		public Type DefinitionType { get; } = definitionType;
	}
}

namespace LBoLEntitySideloader.Entities
{
	public abstract class EntityDefinition
	{
		public abstract IdContainer GetId();

		public abstract LocalizationOption LoadLocalization();
	}

	public abstract class StatusEffectTemplate : EntityDefinition
	{
		public abstract Sprite LoadSprite();

		public abstract StatusEffectConfig MakeConfig();
	}

	public abstract class CardTemplate : EntityDefinition
	{
		public abstract CardImages LoadCardImages();

		public abstract CardConfig MakeConfig();
	}
}

namespace LBoLEntitySideloader.Resource
{
	public class CardImages
	{
	}

	public class LocalizationOption(Dictionary<string, string> texts)
	{
		public Dictionary<string, string> Texts { get; } = texts;
	}

	public interface IResourceSource
	{
	}

	public class EmbeddedSource : IResourceSource
	{
		/// <summary>
		/// The assembly is ignored here, whereas the sideloader's source reads resources embedded
		/// in it.
		/// </summary>
		public EmbeddedSource(Assembly assembly)
		{
		}
	}

	public class DirectorySource(string directory)
	{
		internal string ReadText(string file) => File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directory, file));
	}

	public class BatchLocalization
	{
		private readonly Dictionary<string, Dictionary<string, string>> texts;

		/// <summary>
		/// Only the English file, name plus "En.yaml", is read here, while the sideloader's version
		/// picks the file for the game's language.
		/// </summary>
		public BatchLocalization(DirectorySource source, Type type, string name) =>
			texts = new Deserializer().Deserialize<Dictionary<string, Dictionary<string, string>>>(source.ReadText(name + "En.yaml"));

		public LocalizationOption AddEntity(EntityDefinition definition) => new(texts[(string)definition.GetId()]);
	}
}

namespace LBoLEntitySideloader.Utils
{
	public static class ConfigExtensions
	{
		// Shallow, so a template changes its copy, not the vanilla config.
		public static T Copy<T>(this T config) =>
			(T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(config, null);
	}
}
