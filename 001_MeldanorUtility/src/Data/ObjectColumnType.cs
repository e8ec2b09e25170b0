/*
 * Describes the storage shape of a column: whether it accepts null and, depending on the kind, its
 * precision and scale, fractional-second precision, text encoding and length. The base constructor
 * is private, so only the nested kinds can derive from it. Callers branch on the kind through the
 * Is... and HasLength helpers instead of casting. Kinds with no extra settings are exposed only as
 * prebuilt Nullable and NotNullable instances rather than through public constructors.
 */
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.Data
{
	public abstract class ObjectColumnType
	{
		public bool IsNullable { get; }

		/// <summary>
		/// Private, which closes the set of kinds to the nested classes below.
		/// </summary>
		private ObjectColumnType(bool isNullable) => IsNullable = isNullable;

		public sealed class SimpleObjectColumnType : ObjectColumnType
		{
			private SimpleObjectColumnType(bool isNullable) : base(isNullable) { }

			public static SimpleObjectColumnType Nullable { get; } = new SimpleObjectColumnType(true);
			public static SimpleObjectColumnType NotNullable { get; } = new SimpleObjectColumnType(false);
		}

		public sealed class DecimalObjectColumnType : ObjectColumnType
		{
			public byte Precision { get; }
			public byte Scale { get; }

			/// <summary>
			/// Defaults give precision 38 and scale 0 when only nullability is passed; the values
			/// are stored without range checks.
			/// </summary>
			public DecimalObjectColumnType(bool isNullable, byte precision = 38, byte scale = 0)
				: base(isNullable)
			{
				Precision = precision;
				Scale = scale;
			}
		}

		public sealed class DateOnlyObjectColumnType : ObjectColumnType
		{
			private DateOnlyObjectColumnType(bool isNullable) : base(isNullable) { }

			public static DateOnlyObjectColumnType Nullable { get; } = new DateOnlyObjectColumnType(true);
			public static DateOnlyObjectColumnType NotNullable { get; } = new DateOnlyObjectColumnType(false);
		}
		public sealed class DateTimeObjectColumnType : ObjectColumnType
		{
			public byte FractionalSecondsPrecision { get; }

			/// <summary>
			/// Only the two instances below exist, both with a fractional-seconds precision of 7.
			/// </summary>
			private DateTimeObjectColumnType(bool isNullable, byte fractionalSecondsPrecision) : base(isNullable) => FractionalSecondsPrecision = fractionalSecondsPrecision;

			public static DateTimeObjectColumnType Nullable7 { get; } = new DateTimeObjectColumnType(true, 7);
			public static DateTimeObjectColumnType NotNullable7 { get; } = new DateTimeObjectColumnType(false, 7);
		}

		public sealed class TextObjectColumnType : ObjectColumnType, IHasLength
		{
			public bool IsUnicode { get; }
			public bool IsVariableLength { get; }
			public int? Length { get; }
			public TextObjectColumnType(bool isNullable, bool isVariableLength, int? length, bool isUnicode)
				: base(isNullable)
			{
				// A length of -1 is stored as null, the same as in the ...Max instances below; a
				// null length stays null because GetValueOrDefault returns 0 for it. Example: new
				// TextObjectColumnType(false, true, -1, true) ends up with Length null, like
				// NVarCharMax.
				if (length.GetValueOrDefault() == -1)
					length = null;

				IsVariableLength = isVariableLength;
				Length = length;
				IsUnicode = isUnicode;
			}

			public static TextObjectColumnType NullNVarCharMax { get; } = new TextObjectColumnType(true, true, null, true);
			public static TextObjectColumnType NullVarCharMax { get; } = new TextObjectColumnType(true, true, null, false);

			public static TextObjectColumnType NVarCharMax { get; } = new TextObjectColumnType(false, true, null, true);
			public static TextObjectColumnType VarCharMax { get; } = new TextObjectColumnType(false, true, null, false);


			public static TextObjectColumnType NChar1 { get; } = new TextObjectColumnType(false, false, 1, true);
			public static TextObjectColumnType Char1 { get; } = new TextObjectColumnType(false, false, 1, false);
		}

		public sealed class BinaryObjectColumnType : ObjectColumnType, IHasLength
		{
			public bool IsVariableLength { get; }
			public int? Length { get; }

			public BinaryObjectColumnType(bool isNullable, bool isVariableLength, int? length)
				: base(isNullable)
			{
				// Uses the same -1 to null normalisation as the text kind, so both IHasLength
				// kinds report an unbounded length only as null.
				if (length.GetValueOrDefault() == -1)
					length = null;

				IsVariableLength = isVariableLength;
				Length = length;
			}
		}

		/// <summary>
		/// Shared by the text and binary kinds, so length handling can be written once through
		/// HasLength.
		/// </summary>
		public interface IHasLength
		{
			bool IsVariableLength { get; }
			int? Length { get; }
		}

		/// <summary>
		/// Each helper is an as-cast: it returns true and the typed instance when this object is
		/// that kind, and otherwise false and null.
		/// </summary>
		public bool IsDateTime([NotNullWhen(true)] out DateTimeObjectColumnType? t)
			=> (t = this as DateTimeObjectColumnType) != null;

		public bool IsDateOnly([NotNullWhen(true)] out DateOnlyObjectColumnType? t)
			=> (t = this as DateOnlyObjectColumnType) != null;

		public bool IsText([NotNullWhen(true)] out TextObjectColumnType? t)
			=> (t = this as TextObjectColumnType) != null;

		public bool HasLength([NotNullWhen(true)] out IHasLength? hl)
			=> (hl = this as IHasLength) != null;
	}
}
