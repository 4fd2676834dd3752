/*
 * JsonToken lists what a reader reports to callers. ParserToken names the terminals and grammar
 * symbols used in parsing, including Prime, Rest and Epsilon forms. Condition lists the internal
 * states InArray through Value.
 */
namespace LitJson
{
    public enum JsonToken
    {
        None,
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }

    internal enum ParserToken
    {
        /// <summary>
        /// Numbering starts at 65536, one past the largest char value, so no member equals any
        /// single character code.
        /// </summary>
        None = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,
        End,
        Epsilon
    }

    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
