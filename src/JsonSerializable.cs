using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/**
 * A simple JSON serialization attribute decorator class.
 */
class JsonSerializable : Attribute
{
    // Externally visible name used in JSON.
    internal readonly string name;
    // Whether a container is used.
    internal readonly JsonOption option;
    // For container, what is the encapsulated type. For instance a string or int array.
    internal readonly Type containerType;

    /**
     * An serializable item.
     */
    internal JsonSerializable(string name)
    {
        this.name = name;
        // The single-name form is a plain value with no container type.
        this.option = JsonOption.Simple;
        this.containerType = null;
    }

    /*
     * An serializable item, potentially also a container.
     */
    internal JsonSerializable(string name, JsonOption option)
    {
        this.name = name;
        this.option = option;
        this.containerType = null;
    }

    /*
     * An serializable item, potentially also a container and its type.
     */
    internal JsonSerializable(string name, JsonOption option, Type containerType)
    {
        this.name = name;
        this.option = option;
        this.containerType = containerType;

        // containerType must be non-null whenever option is not Simple, because IsPrimitive is
        // read from it. A mismatch only logs, and the attribute is still built with the given
        // type.
        if (option != JsonOption.Simple && containerType.IsPrimitive &&
            containerType != typeof(string) && containerType != typeof(int))
        {

            Debug.Log("Unsupported container type specified for " + name);
        }
    }

    /**
     * Check for a type and the item names within it and determine if the names have been deprecated.
     */
    public static void CheckDeprecated(Type type, Dictionary<string, string> deprecated)
    {
        // Matching uses the JSON name as the deprecated dictionary key. The key's value only
        // appears in the message. The dictionary must be non-null.
        foreach (PropertyInfo info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
        {
            if (info.MemberType != MemberTypes.Property)
            {
                continue;
            }

            JsonSerializable auto = null;
            // Only the first JsonSerializable on each property is used, and inherit is false.
            foreach (JsonSerializable attribute in info.GetCustomAttributes(typeof(JsonSerializable), false))
            {
                auto = attribute;
                break;
            }
            if (auto == null)
            {
                continue;
            }

            string value = auto.name;
            if (deprecated.ContainsKey(value))
            {
                // Logs and carries on, so every reuse is reported and nothing is thrown.
                Debug.LogError("JsonSerializable property named " + value + "(" + deprecated[value] +
                    ") is deprecated and should not be used again. It was used on " + type.ToString() +
                    " for property named " + info.ToString());
            }
        }
    }
}
