/*
 * Converts objects to and from Hashtables by reflection, using only public instance properties
 * that carry JsonSerializable and storing each one under the attribute's name. ObjectToHashtable
 * and toJsonValue recurse down the value graph, and HashtableToObject, toObject and fromJsonValue
 * rebuild it, creating each object through its parameterless constructor. The attribute's option
 * picks the branch in both directions, so a property must carry the same option when it is written
 * and when it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Turns an object's [JsonSerializable] properties into a Hashtable keyed by their JSON names, and
/// such a Hashtable back into an object. Simple values keep their value (enums as their number),
/// Embedded ones become a nested table, Containers a list of containerType items.
/// </summary>
public static class JsonSerializer {
    public static Hashtable ObjectToHashtable(object obj) {
        Hashtable table = new Hashtable();
        foreach (PropertyInfo info in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
            JsonSerializable auto = getAttribute(info);
            if (auto != null) {
                table[auto.name] = toJsonValue(info.GetValue(obj, null), auto.option);
            }
        }
        return table;
    }

    /// <summary>
    /// Names missing from the table leave the property at its default.
    /// </summary>
    public static T HashtableToObject<T>(Hashtable table) {
        return (T)toObject(typeof(T), table);
    }

    private static JsonSerializable getAttribute(PropertyInfo info) {
        foreach (JsonSerializable attribute in info.GetCustomAttributes(typeof(JsonSerializable), false)) {
            return attribute;
        }
        return null;
    }

    private static object toJsonValue(object value, JsonOption option) {
        if (value == null) {
            return null;
        }
        if (option == JsonOption.Embedded) {
            return ObjectToHashtable(value);
        }
        if (option == JsonOption.Container) {
            ArrayList list = new ArrayList();
            foreach (object item in (IEnumerable)value) {
                // Each item picks its own branch by its runtime type: a number, enum or string
                // stays simple, and anything else becomes a nested table.
                list.Add(toJsonValue(item, isPlain(item.GetType()) ? JsonOption.Simple : JsonOption.Embedded));
            }
            return list;
        }
        // An enum is stored as its int value, not its name; for example, a member declared as 2 is
        // stored as 2.
        return value is Enum ? Convert.ToInt32(value) : value;
    }

    private static object toObject(Type type, IDictionary table) {
        object obj = Activator.CreateInstance(type);
        foreach (PropertyInfo info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
            JsonSerializable auto = getAttribute(info);
            // A key holding null is skipped just like a missing one, so the property keeps
            // whatever the constructor gave it.
            if (auto != null && table.Contains(auto.name) && table[auto.name] != null) {
                info.SetValue(obj, fromJsonValue(table[auto.name], info.PropertyType, auto), null);
            }
        }
        return obj;
    }

    private static object fromJsonValue(object value, Type type, JsonSerializable auto) {
        if (auto.option == JsonOption.Embedded) {
            return toObject(type, (IDictionary)value);
        }
        if (auto.option == JsonOption.Container) {
            // An array is collected in an ArrayList and copied into a containerType array at the
            // end; any other property type must have a parameterless constructor and implement
            // IList.
            IList list = type.IsArray
                ? (IList)new ArrayList()
                : (IList)Activator.CreateInstance(type);
            foreach (object item in (IEnumerable)value) {
                // Items are read by containerType, not by the property type; for example, with
                // containerType int each stored number goes through toSimple.
                list.Add(isPlain(auto.containerType)
                    ? toSimple(item, auto.containerType)
                    : toObject(auto.containerType, (IDictionary)item));
            }
            return type.IsArray ? ((ArrayList)list).ToArray(auto.containerType) : list;
        }
        return toSimple(value, type);
    }

    private static object toSimple(object value, Type type) {
        if (type.IsEnum) {
            // Both a name and a number work here, so the int written by toJsonValue comes back as
            // the member with that value.
            return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, Convert.ToInt64(value));
        }
        // Invariant culture keeps string-to-number parsing independent of the device locale; for
        // example, "1.5" reads as 1.5 everywhere.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static bool isPlain(Type type) {
        return type.IsPrimitive || type.IsEnum || type == typeof(string);
    }
}
