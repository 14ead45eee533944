/// <summary>
/// Six plist value kinds, from String (0) to Dictionary (5).
/// </summary>
public enum ISD_PlistValueTypes {
    String,
    Integer,
    Float,
    Boolean,
    Array,
    Dictionary
}
