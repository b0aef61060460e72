using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// A scanned text token returned by the JsonReader.
/// </summary>
public enum JsonToken
{
    /// <summary>
    /// No token.
    /// </summary>
    None,
    /// <summary>
    /// Start of an object definition, corresponds with the '{' character.
    /// </summary>
    ObjectStart,
    /// <summary>
    /// A property name within an object. Value is the name.
    /// </summary>
    PropertyName,
    /// <summary>
    /// End of an object definition, corresponds with the '}' character.
    /// </summary>
    ObjectEnd,
    /// <summary>
    /// Start of an array definition, corresponds with the '[' character.
    /// </summary>
    ArrayStart,
    /// <summary>
    /// End of an array definition, corresponds with the ']' character.
    /// </summary>
    ArrayEnd,
    /// <summary>
    /// An integer value.
    /// </summary>
    Int,
    /// <summary>
    /// A long integer value.
    /// </summary>
    Long,
    /// <summary>
    /// A double-precision floating point value.
    /// </summary>
    Double,
    /// <summary>
    /// A string value.
    /// </summary>
    String,
    /// <summary>
    /// A boolean value.
    /// </summary>
    Boolean,
    /// <summary>
    /// A null value.
    /// </summary>
    Null
}

/// <summary>
/// The kind of value held by a JSON wrapper.
/// </summary>
public enum JsonType
{
    /// <summary>
    /// None is zero, the default value of an unset JsonType.
    /// </summary>
    None,
    Object,
    Array,
    String,
    Int,
    /// <summary>
    /// Long and Double are kinds of their own, apart from Int.
    /// </summary>
    Long,
    Double,
    Boolean
}

internal enum ParserToken
{
    /// <summary>
    /// Char.MaxValue is 65535, so None is 65536 and the members run up to Epsilon at 65554. None of
    /// them equals any char value.
    /// </summary>
    None = System.Char.MaxValue + 1,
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

internal struct PropertyMetadata
{
    /// <summary>
    /// MemberInfo is the common base of fields and properties; IsField records which kind Info
    /// holds.
    /// </summary>
    public System.Reflection.MemberInfo Info;
    public bool IsField;
    public Type Type;
}

/// <summary>
/// The non-generic internal form and the generic public form share one name because their
/// type-parameter counts differ.
/// </summary>
internal delegate void ExporterFunc(object obj, JsonWriter writer);

public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

/// <summary>
/// The same arity rule lets both ImporterFunc forms coexist.
/// </summary>
internal delegate object ImporterFunc(object input);

public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

/// <summary>
/// Interface for classes that wish to provide custom exporting or importing of JSON text.
/// </summary>
public interface IJsonWrapper : System.Collections.IList, System.Collections.IDictionary, System.Collections.Specialized.IOrderedDictionary
{
    /// <summary>
    /// Extends both IList and IOrderedDictionary, so one wrapper type can stand for an array or an
    /// object with ordered keys.
    /// </summary>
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

    /// <summary>
    /// One form returns the text; the other writes into an existing JsonWriter.
    /// </summary>
    string ToJson();
    void ToJson(JsonWriter writer);
}

internal enum Condition
{
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
}
