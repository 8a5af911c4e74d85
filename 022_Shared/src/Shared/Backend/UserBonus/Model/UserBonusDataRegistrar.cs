/*
 * Keeps one static registry, shared by all subclasses, that maps a bonus key and an operation to a
 * data type. Register rejects a null or empty key and a null type. Under a lock, it creates the
 * inner dictionary the first time a key appears, then stores the type for that operation.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.UserBonuses.API.Model
{
    public abstract class UserBonusDataRegistrar
    {
        /// <summary>
        /// Every access to DataTypes goes through this lock, because the Dictionary instances are
        /// not thread-safe.
        /// </summary>
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, Dictionary<Operation, Type>> DataTypes =
            new Dictionary<string, Dictionary<Operation, Type>>();

        protected static void Register(string bonusKey, Operation operation, Type dataType)
        {
            if (string.IsNullOrEmpty(bonusKey))
                throw new ArgumentException("A bonus key is needed", nameof(bonusKey));
            if (dataType == null)
                throw new ArgumentNullException(nameof(dataType));

            lock (Sync)
            {
                Dictionary<Operation, Type> byOperation;
                if (!DataTypes.TryGetValue(bonusKey, out byOperation))
                {
                    byOperation = new Dictionary<Operation, Type>();
                    DataTypes[bonusKey] = byOperation;
                }
                // Registering the same key and operation again replaces the earlier type without
                // an error.
                byOperation[operation] = dataType;
            }
        }
    }
}
