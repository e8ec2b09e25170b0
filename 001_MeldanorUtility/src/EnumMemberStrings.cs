/*
 * Gathers the text attached to one enum field by attributes into one immutable record: the field
 * name, the EnumMember value, the Description, the Display attribute's name, description, short
 * name, prompt and order, and the Obsolete message. Fields that share a numeric value are chained
 * through Next, so a single record per value can reach every alias. EnumStrings.Create builds that
 * chain, and the lookup methods in EnumText walk it from the head.
 */
namespace Meldanor.Utility
{
    using Meldanor.Utility;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.Serialization;

    internal sealed class EnumMemberStrings
    {
        /// <summary>
        /// Looks the field up by name among public static fields, which is where enum members live.
        /// An absent name throws ArgumentException rather than returning null; otherwise the work
        /// passes to the FieldInfo overload.
        /// </summary>
        public static EnumMemberStrings FromEnumField(Type enumType, string name, EnumMemberStrings? existingForSameValue)
        {
            if (enumType is null)
                throw new ArgumentNullException(nameof(enumType));

            if (name is null)
                throw new ArgumentNullException(nameof(name));

            var fieldInfo = enumType.GetField(name, BindingFlags.Static | BindingFlags.Public);
            if (fieldInfo is null)
            {
                throw new ArgumentException($"There is no enum value named \"{name}\" in {enumType.FullName}.");
            }
            return EnumMemberStrings.FromEnumField(fieldInfo, existingForSameValue);
        }



        public static EnumMemberStrings FromEnumField(FieldInfo enumField, EnumMemberStrings? existingForSameValue)
        {
            if (enumField is null)
                throw new ArgumentNullException(nameof(enumField));

            var name = enumField.Name;
            var serialized = enumField.GetCustomAttribute<EnumMemberAttribute>()?.Value;
            var description = enumField.GetCustomAttribute<DescriptionAttribute>()?.Description;
            // All DisplayAttribute reads sit inside the try because its getters can throw, for
            // example when a localized resource lookup fails. The catch keeps the name,
            // serialized, description and obsolete values and drops every display value.
            try
            {
                var display = enumField.GetCustomAttribute<DisplayAttribute>();
                var displayName = display?.GetName();
                var displayDesc = display?.GetDescription();
                var displayShort = display?.GetShortName();
                var displayPrompt = display?.GetPrompt();
                var displayOrder = display?.GetOrder();
                var obsoleteAttribute = enumField.GetCustomAttribute<ObsoleteAttribute>();
                // An Obsolete attribute without a message becomes an empty string, not null, so
                // IsObsolete still reports true; null here means the attribute is absent.
                var obsolete = obsoleteAttribute is null ? null : obsoleteAttribute.Message ?? string.Empty;

                return new EnumMemberStrings(existingForSameValue, name, serialized, description, displayName, displayDesc, displayShort, displayPrompt, displayOrder, obsolete);
            }
            catch
            {
                var obsoleteAttribute = enumField.GetCustomAttribute<ObsoleteAttribute>();
                return new EnumMemberStrings(existingForSameValue, name, serialized, description, displayName: null, displayDescription: null, displayShortName: null, displayPrompt: null, displayOrder: default, obsoleteMessage: obsoleteAttribute is null ? null : obsoleteAttribute.Message ?? string.Empty);
            }
        }

        public EnumMemberStrings(EnumMemberStrings? next, string name, string? serialized, string? description, string? displayName, string? displayDescription, string? displayShortName, string? displayPrompt, int? displayOrder, string? obsoleteMessage)
        {
            this.Next = next;
            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.Serialized = serialized;
            this.Description = description;
            this.DisplayName = displayName;
            this.DisplayDescription = displayDescription;
            this.DisplayShortName = displayShortName;
            this.DisplayPrompt = displayPrompt;
            this.DisplayOrder = displayOrder;
            this.ObsoleteMessage = obsoleteMessage;
        }

        /// <summary>
        /// The record built earlier for another field with the same numeric value, or null. Lookups
        /// fall through to it when this record lacks a usable string.
        /// </summary>
        public EnumMemberStrings? Next { get; }

        public string Name { get; }
        public string? Serialized { get; }
        public string? Description { get; }
        public string? DisplayName { get; }
        public string? DisplayDescription { get; }
        public string? DisplayShortName { get; }
        public string? DisplayPrompt { get; }
        public int? DisplayOrder { get; }
        public string? ObsoleteMessage { get; }
        public bool IsObsolete => this.ObsoleteMessage is object;

    }
}
