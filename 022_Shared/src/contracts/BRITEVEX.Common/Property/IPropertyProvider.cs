/*
 * Reads and writes named properties by type; when omitted, defaultValue is default(T), such as 0
 * for int or null for string.
 */
using SYDENOR.Common.Property;

namespace BRITEVEX.Contracts.Property
{
    public interface IPropertyProvider 
    {
        T GetProperty<T>(string name, T defaultValue = default(T));
        void SetProperty<T>(string name, T value);
    }
}
