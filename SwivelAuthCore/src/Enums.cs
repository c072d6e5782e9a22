/*
 * Wraps a flags enum of image types in an immutable class that combines flags with Add, tests them
 * with Has or Is, compares equal to other wrappers or raw enum values, and parses names ignoring
 * case. Static instances supply each single flag, and a separate enum lists logging levels.
 */
using System;

namespace com.cydalix.authprovider
{
    #region Enums

    /// <summary>
    /// This class is here because Enum can not be inherited from
    /// and the usual wrapper class contains a big switch statement
    /// which kind of defeats the object. This class used the Flags
    /// approach to enums
    /// </summary>
    public class SwivelImageType
    {
        public SwivelImageTypeEnum Value { get; }
        public SwivelImageType(SwivelImageTypeEnum value)
        {
            Value = value;
        }
        /// <summary>
        /// HasFlag with Nothing (0) is true for any Value, so Has(Nothing) always returns true.
        /// </summary>
        public bool Has(SwivelImageTypeEnum flag) => Value.HasFlag(flag);
        public bool Is(SwivelImageTypeEnum flag) => Value == flag;
        /// <summary>
        /// True for None or exactly one of the four other named flags; Nothing (0) and combinations
        /// such as Turing|Pinpad (3) give false.
        /// </summary>
        public bool SingleValued
        {
            get
            {
                return (Value == SwivelImageTypeEnum.None
                    || Value == SwivelImageTypeEnum.Turing
                    || Value == SwivelImageTypeEnum.Pinpad
                    || Value == SwivelImageTypeEnum.Message
                    || Value == SwivelImageTypeEnum.Push);
            }
        }

        public override string ToString() => Value.ToString();

        public override bool Equals(object obj)
        {
            if (!(obj is SwivelImageType) && !(obj is SwivelImageTypeEnum)) return false;
            if (obj is SwivelImageType a) return Value == a.Value;
            // Reached only for a raw enum, so a wrapper equals its bare enum value.
            return Value == (SwivelImageTypeEnum)obj;
        }

        // overriden as best practice when overriding Equals()
        protected bool Equals(SwivelImageType other) => Value == other.Value;
        public override int GetHashCode() => (int)Value;
        public static SwivelImageType FromString(string stringValue)
        {
            // Numeric and comma-separated input also parse, e.g. "3" yields Turing|Pinpad;
            // unparsable text falls back to None, not Empty.
            if (Enum.TryParse(stringValue, true, out SwivelImageTypeEnum enumValue)) {
                return new SwivelImageType(enumValue);
            }
            return None;
        }
        /// <summary>
        /// Returns a new instance and leaves this one unchanged, e.g. Turing.Add(Pinpad) has Value
        /// 3.
        /// </summary>
        public SwivelImageType Add(SwivelImageTypeEnum value) => new SwivelImageType(Value | value);
        public static SwivelImageType Empty { get; } = new SwivelImageType(SwivelImageTypeEnum.Nothing);
        public static SwivelImageType None { get; } = new SwivelImageType(SwivelImageTypeEnum.None);
        public static SwivelImageType Turing { get; } = new SwivelImageType(SwivelImageTypeEnum.Turing);
        public static SwivelImageType Pinpad { get; } = new SwivelImageType(SwivelImageTypeEnum.Pinpad);
        public static SwivelImageType Message { get; } = new SwivelImageType(SwivelImageTypeEnum.Message);
        public static SwivelImageType Push { get; } = new SwivelImageType(SwivelImageTypeEnum.Push);
    }

    [Flags]
    public enum SwivelImageTypeEnum
    {
        Nothing = 0,
        Turing = 1,
        Pinpad = 2,
        Message = 4,
        Push = 8,
        /// <summary>
        /// None is its own bit, distinct from Nothing (0).
        /// </summary>
        None = 16
    }

    public enum LoggingLevel
    {
        None,
        Error,
        Info,
        Debug
    }
    #endregion
}
