/*
 * Derives C# identifiers and stored-procedure names from type names, database object names and
 * table metadata. The casing helpers change only the first character. The database helpers first
 * strip characters ('@', spaces, square brackets) or the "_" prefix and then apply casing. The
 * identifier methods return null or empty input unchanged, while the database methods return
 * string.Empty for it. The private stored-procedure builders join a verb with the table name
 * without spaces; GetTableName adds the schema to the name for any schema other than dbo.
 */
using System;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;
using System.Globalization;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.NamingConventions
{
    public static class NamingHelper
    {
        /// <summary>
        /// Camel-cases and prefixes an underscore, e.g. "Customer" becomes "_customer"; null or
        /// empty input is returned as given.
        /// </summary>
        public static string GetFieldName(string type)
        {
            string name = type;
            if (!string.IsNullOrEmpty(name))
            {
                name = GetVariableName(name);
                name = string.Format(CultureInfo.CurrentCulture, "_{0}", name);
            }

            return name;
        }

        public static string GetVariableName(string type)
        {
            return GetVariableName(type, false);
        }

        public static string GetVariableName(string type, bool convertToValidIdentifier)
        {
            string name = type;

            if (!string.IsNullOrEmpty(name))
            {
                // Only the first character is lowered, using the current culture, e.g. "OrderID"
                // becomes "orderID".
                name = name.Substring(0, 1).ToLower() + name.Substring(1);

                if (convertToValidIdentifier)
                {
                    name = CodeDomHelper.ConvertToValidIdentifier(name);
                }
            }

            return name;
        }

        public static string GetPropertyName(string type)
        {
            string name = type;

            if (!string.IsNullOrEmpty(name))
            {
                // Only the first character is raised, e.g. "customerId" becomes "CustomerId".
                name = name.Substring(0, 1).ToUpper() + name.Substring(1);
            }

            return name;
        }

        public static string GetDbVariableName(string dbObject)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(dbObject))
            {
                // Stripping runs before camel-casing, so the first letter is lowered, e.g. "@Name"
                // becomes "name".
                name = ReplaceDbIllegalCharacters(dbObject);
                name = GetVariableName(name);
            }

            return name;
        }

        /// <summary>
        /// Every "_" is removed before the first letter is upper-cased, e.g. "_order_id" becomes
        /// "Orderid"; an input made only of underscores leaves an empty string, on which
        /// Substring(0, 1) throws.
        /// </summary>
        public static string GetMapBetweenPropertyAndDbVariable(string dbObject)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(dbObject))
            {
                name = CleanInputParameterName(dbObject);
                name = name.Substring(0, 1).ToUpper() + name.Substring(1);
            }

            return name;
        }

        public static string ReplaceDbIllegalCharacters(string dbObject)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(dbObject))
            {
                // Each removal covers every occurrence, e.g. "[@Order Date]" becomes "OrderDate".
                name = dbObject.Replace("@", string.Empty);
                name = name.Replace(" ", string.Empty);
                name = name.Replace("[", string.Empty);
                name = name.Replace("]", string.Empty);
            }

            return name;
        }

        public static string CleanInputParameterName(string parameterName)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(parameterName))
            {
                // Replace removes the prefix wherever it occurs, not only at the start.
                name = parameterName.Replace(GetDbObjectPrefix(), string.Empty);
            }

            return name;
        }

        public static string GetOperationName(string operationName)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(operationName))
            {
                name = operationName.Replace(" ", string.Empty);
            }

            return name;
        }

        /// <summary>
        /// Each stored-procedure name builder joins a verb with the table name minus spaces, e.g.
        /// "Order Lines" gives "InsertOrderLines"; a null or empty table gives the verb alone.
        /// </summary>
        private static string GetInsertSPName(string table)
        {
            if (!string.IsNullOrEmpty(table))
            {
                return "Insert" + table.Replace(" ", string.Empty);
            }
            else
            {
                return "Insert";
            }
        }

        private static string GetDeleteSPName(string table)
        {
            if (!string.IsNullOrEmpty(table))
            {
                return "Delete" + table.Replace(" ", string.Empty);
            }
            else
            {
                return "Delete";
            }
        }

        private static string GetUpdateSPName(string table)
        {
            if (!string.IsNullOrEmpty(table))
            {
                return "Update" + table.Replace(" ", string.Empty);
            }
            else
            {
                return "Update";
            }
        }

        private static string GetGetAllSPName(string table)
        {
            if (!string.IsNullOrEmpty(table))
            {
                return "GetAllFrom" + table.Replace(" ", string.Empty);
            }
            else
            {
                return "GetAllFrom";
            }
        }

        /// <summary>
        /// Appends "By{column}And" for each primary-key column and trims the last "And", e.g. dbo
        /// table Orders with keys OrderId and LineNo gives "GetOrdersByOrderIdAndByLineNo".
        /// </summary>
        private static string GetGetByPKSPName(Table table)
        {
            string name = string.Empty;

            if (table != null)
            {
                name = string.Format(CultureInfo.CurrentCulture, "Get{0}", GetTableName(table).Replace(" ", string.Empty));

                foreach (Column column in table.Columns)
                {
                    if (column.IsPrimaryKey)
                    {
                        name += string.Format(CultureInfo.CurrentCulture, "By{0}And", column.Name.Replace(" ", string.Empty));
                    }
                }

                if (name.EndsWith("And", StringComparison.Ordinal))
                {
                    name = name.Substring(0, name.Length - 3);
                }
            }

            // Names longer than 128 characters fall back to the fixed "GetByPK"; a null table
            // yields an empty string, which passes through unchanged.
            if (name.Length > 128)
            {
                name = "GetByPK";
            }

            return name;
        }

        /// <summary>
        /// Same construction as GetGetByPKSPName, over foreign-key columns, with "GetByFK" as the
        /// fallback for names over 128 characters.
        /// </summary>
        private static string GetGetByFKSPName(Table table)
        {
            string name = string.Empty;

            if (table != null)
            {
                name = string.Format(CultureInfo.CurrentCulture, "Get{0}", GetTableName(table).Replace(" ", string.Empty));

                foreach (Column column in table.Columns)
                {
                    if (column.IsForeignKey)
                    {
                        name += string.Format(CultureInfo.CurrentCulture, "By{0}And", column.Name.Replace(" ", string.Empty));
                    }
                }

                if (name.EndsWith("And", StringComparison.Ordinal))
                {
                    name = name.Substring(0, name.Length - 3);
                }
            }

            if (name.Length > 128)
            {
                name = "GetByFK";
            }

            return name;
        }

        private static string GetTableName(Table table)
        {
            // The schema is compared with "dbo" ignoring case; other schemas are joined to the
            // name without a separator, e.g. schema "sales" and table "Orders" give "salesOrders";
            // table must not be null.
            if (string.Compare(table.Schema, "dbo", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return table.Name;
            }
            else
            {
                return table.Schema + table.Name;
            }
        }

        private static string GetDbObjectPrefix()
        {
            // CleanInputParameterName strips this prefix from every position in a parameter name.
            return "_";
        }
    }
}
