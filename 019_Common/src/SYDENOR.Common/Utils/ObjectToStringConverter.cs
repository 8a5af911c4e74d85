/*
 * Renders an object graph as indented, brace-delimited text using reflection. SerializeSelf writes
 * an object's readable non-indexed properties and public fields, recursing into class-typed
 * members and handing enumerables to GetArrayValues, which calls SerializeSelf again for class
 * elements and key-value pairs. One recursionLevel, passed by ref, sets the tab depth; it is
 * raised before each nested call and lowered after it. ConvertToString is the entry point: it
 * gives the current thread a fresh visiting list, which SerializeSelf uses as a stack of the
 * objects on the current path to detect cycles, and restores the previous list afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SYDENOR.Common.Utils
{
    public class ObjectToStringConverter
    {
        /// <summary>
        /// Per-thread, so dumps running on different threads never see each other's paths; it stays
        /// null until ConvertToString sets it, so SerializeSelf must be reached through that
        /// method.
        /// </summary>
        [ThreadStatic]
        static List<object> _visiting;

        string SerializeSelf(object obj, ref int recursionLevel)
        {
            var builder = new StringBuilder();
            var objectType = obj.GetType();

            // Reflection objects are printed as their ToString text rather than expanded member by
            // member.
            if (obj is MemberInfo || obj is Assembly || obj is Module || obj is ParameterInfo)
                return CreateTabs(recursionLevel) + obj;

            // Reference comparison finds the same instance higher up the current path; objects
            // that are equal but distinct are still expanded.
            if (_visiting.Any(v => ReferenceEquals(v, obj)))
                return CreateTabs(recursionLevel) + "(" + objectType.Name + ") <circular reference>";

            // Pushed here and popped at the end, so an object met on two separate branches is
            // printed in full both times.
            _visiting.Add(obj);

            // Indexers are skipped because they cannot be read without arguments; fields are
            // limited to public ones.
            var members = objectType.GetRuntimeProperties()
                .Where(p => !p.GetIndexParameters().Any())
                .Cast<MemberInfo>()
                .Concat(objectType.GetRuntimeFields().Where(f => f.IsPublic).Cast<MemberInfo>());

            builder.Append(CreateTabs(recursionLevel) + "{");

            // Collections other than string are shown only through their elements; their own
            // properties and fields are left out.
            if (typeof (IEnumerable).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo()) && objectType != typeof (string))
            {
                var enumerable = obj as IEnumerable;
                if (enumerable != null)
                {
                    var internalArraySerialized = new StringBuilder();
                    internalArraySerialized.Append(Environment.NewLine + CreateTabs(recursionLevel + 1) +
                                                   Environment.NewLine + CreateTabs(recursionLevel + 1) + "[");

                    GetArrayValues(ref recursionLevel, enumerable, internalArraySerialized, builder);
                }
            }
            else
            {
                foreach (var memberInfo in members)
                {
                    object memberValue = null;
                    Type memberType;

                    if (memberInfo is PropertyInfo)
                    {
                        var property = (PropertyInfo) memberInfo;
                        // Write-only properties have no getter to read, so they are skipped.
                        if (property.GetMethod == null)
                            continue;

                        memberValue = ((PropertyInfo) memberInfo).GetValue(obj);
                        // The value's runtime type is used when there is one, so a member declared
                        // as object that holds a list is still treated as a collection.
                        memberType = memberValue != null ? memberValue.GetType() : ((PropertyInfo) memberInfo).PropertyType;
                    }
                    else
                    {
                        memberValue = ((FieldInfo) memberInfo).GetValue(obj);
                        memberType = memberValue != null ? memberValue.GetType() : ((FieldInfo) memberInfo).FieldType;
                    }
                    
                    

                    // Non-collection class values are expanded as nested objects one tab deeper; a
                    // null one prints on the same line as " (TypeName)null".
                    if (memberType.GetTypeInfo().IsClass &&
                        !(typeof (IEnumerable).GetTypeInfo().IsAssignableFrom(memberType.GetTypeInfo())) &&
                        memberType != typeof (string))
                    {
                        recursionLevel++;
                        
                        var serializedMember = memberValue != null
                            ? SerializeSelf(memberValue, ref recursionLevel)
                            : $" ({memberType.Name})null";

                        var newLine = memberValue == null ? string.Empty : Environment.NewLine;

                        builder.Append(string.Format("{0}{1}{2}:{3}{4},",Environment.NewLine, CreateTabs(recursionLevel), memberInfo.Name,newLine,serializedMember));
                        recursionLevel--;
                    }
                    else if (typeof (IEnumerable).GetTypeInfo().IsAssignableFrom(memberType.GetTypeInfo()) &&
                             memberType != typeof (string))
                    {
                        var array = memberValue as IEnumerable;
                        // A null collection member produces no output at all.
                        if (array != null)
                        {
                            var internalArraySerialized = new StringBuilder();
                            internalArraySerialized.Append(Environment.NewLine + CreateTabs(recursionLevel + 1) +
                                                          memberInfo.Name + ":" + Environment.NewLine +
                                                          CreateTabs(recursionLevel + 1) + "[");

                            GetArrayValues(ref recursionLevel, array, internalArraySerialized, builder);
                        }
                    }
                    else
                    {
                        // Value types and strings print inline: a null string gives "
                        // (string)null", an empty string gives a pair of quotes, and anything else
                        // gives its formatted value.
                        var valueToAdd = memberType == typeof(string) && memberValue == null ? " (string)null" : memberValue;
                        if (memberType == typeof(string) && memberValue != null && (string)memberValue == string.Empty)
                            valueToAdd = "\"\"";

                        builder.Append(string.Format("{0}{1}{2}: {3},", Environment.NewLine, CreateTabs(recursionLevel + 1),
                            memberInfo.Name, valueToAdd));
                    }
                }
            }

            // Drops the comma after the last member before the closing brace is written at the
            // current depth.
            var strResult = builder.ToString().TrimEnd(',');
            strResult = string.Format("{0} {1}{2}}}", strResult, Environment.NewLine, CreateTabs(recursionLevel));

            // Removes the entry pushed above; it is the last one because every nested call pops
            // its own entry before returning.
            _visiting.RemoveAt(_visiting.Count - 1);
            return strResult;
        }

        /// <summary>
        /// Appends the elements of an enumerable to internalArraySerialized, which already holds
        /// the opening bracket, then writes the whole block into result followed by a closing
        /// bracket one tab deeper than recursionLevel.
        /// </summary>
        void GetArrayValues(ref int recursionLevel, IEnumerable array, StringBuilder internalArraySerialized, StringBuilder result)
        {
            bool header = true;
            foreach (var member in array)
            {
                var memberType = member.GetType().GetTypeInfo();

                // Class instances and KeyValuePair structs are expanded as objects; all other
                // value types print inline.
                bool isNonPrimitiveType = memberType.IsClass;

                // KeyValuePair is a struct, so without this check a dictionary entry would print
                // inline as its ToString text, "[key, value]".
                if (memberType.IsGenericType)
                {
                    var genericContainerType = memberType.GetGenericTypeDefinition();
                    if (genericContainerType == typeof (System.Collections.Generic.KeyValuePair<,>))
                    {
                        isNonPrimitiveType = true;
                    }
                }

                if (isNonPrimitiveType)
                {
                    // Nested elements sit two tabs deeper, one level for the bracket and one for
                    // the element.
                    recursionLevel += 2;
                    var serializedMember = SerializeSelf(member, ref recursionLevel);
                    internalArraySerialized.Append(string.Format("{0}{1},", Environment.NewLine, serializedMember));
                    recursionLevel -= 2;
                }
                else
                {
                    // Only the first element gets a line break and indentation, so an int list 1,
                    // 2, 3 prints on one line as "1, 2, 3".
                    if (header)
                        internalArraySerialized.Append(Environment.NewLine + CreateTabs(recursionLevel + 2));

                    internalArraySerialized.Append(member + ", ");
                }
                header = false;
            }

            // Trims the separator after the last element, which is "," for expanded elements and
            // ", " for inline ones.
            string internalArrayContent = internalArraySerialized.ToString().TrimEnd(new[]{',',' '});
            result.Append(internalArrayContent + Environment.NewLine + CreateTabs(recursionLevel + 1) + "],");
        }

        string CreateTabs(int numTabs)
        {
            return new string('\t', numTabs);
        }

        public string ConvertToString(object obj)
        {

            // Depth 0 leaves the top-level brace unindented.
            var recursionLevel = 0;
            // The caller's list is kept so that a ConvertToString reached from inside another one
            // on the same thread gets its own list, and the outer list is put back intact.
            var previousVisiting = _visiting;
            _visiting = new List<object>();
            try
            {
                var resultString = SerializeSelf(obj, ref recursionLevel);

                return resultString;
            }
            finally
            {
                _visiting = previousVisiting;
            }
        }
    }
}
