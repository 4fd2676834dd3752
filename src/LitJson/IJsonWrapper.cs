/*
 * Defines the JSON value kinds and the contract for a mutable JSON node that can act as a list, an
 * ordered dictionary or a single scalar. The Is* flags and Get/Set pairs cover the scalar case,
 * SetJsonType switches the node's kind, and ToJson serializes either to a string or into a
 * supplied JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
    public enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    /// <summary>
    /// Inheriting both IList and IOrderedDictionary lets one node type serve arrays by index and
    /// objects by key, with insertion order kept.
    /// </summary>
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsArray { get; }
        bool IsBoolean { get; }
        bool IsDouble { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsObject { get; }
        bool IsString { get; }

        bool GetBoolean();
        double GetDouble();
        int GetInt();
        JsonType GetJsonType();
        long GetLong();
        string GetString();

        void SetBoolean(bool val);
        void SetDouble(double val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }
}
