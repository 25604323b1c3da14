// Stand-in for Microsoft's SqlHelper (Data Access Application Block, Microsoft.ApplicationBlocks.Data), which no
// package registry serves. It runs the calls on MariaDB through MySqlConnector and returns what SQL Server would:
// - SqlParameters become MySqlParameters (null is DBNull; a parameter named without '@' gets one).
// - CommandType.Text: the T-SQL is rewritten (TSqlRewriter.cs) and run; every @name in it must have a parameter.
// - CommandType.StoredProcedure: "CALL name(...)", each SqlParameter @xxx bound BY NAME to the routine's parameter
//   p_xxx or xxx (case-insensitive; the list comes from information_schema.PARAMETERS, cached per routine);
//   routine parameters that no SqlParameter supplies get NULL. OUT/INOUT parameters go through session variables
//   and come back into SqlParameter.Value. ExecuteNonQuery returns the rows that the server reports for the CALL:
//   the sum over the insert/update/delete statements that the routine ran (as SQL Server does without NOCOUNT).
//   pro_GetPageList's SQL fragments (tblName, strGetFields, fldName, strWhere) are rewritten before the call.
// - Results: integers that MariaDB widens to BIGINT (count(*), row_number(), arithmetic, last_insert_id()) come back
//   as Int32 (a column declared BIGINT stays Int64), TINYINT(1)/BIT(1) as bool, CHAR(36) as Guid, datetimes as
//   DateTime, decimals as decimal.
// - On an error the SQL that was sent and the message go to Console.Error; the exception is rethrown.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        // Procedures whose string parameters are SQL fragments pasted into dynamic SQL: rewritten like command text.
        private static readonly Dictionary<string, string[]> FragmentParameters = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "pro_GetPageList", new[] { "@tblName", "@strGetFields", "@fldName", "@strWhere" } }
        };

        private static readonly ConcurrentDictionary<string, string> ConnectionStrings = new ConcurrentDictionary<string, string>();
        private static readonly ConcurrentDictionary<string, RoutineParameter[]> Routines = new ConcurrentDictionary<string, RoutineParameter[]>();

        private SqlHelper()
        {
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(connectionString, commandType, commandText, commandParameters, command =>
            {
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    return ReadDataSet(reader);
                }
            });
        }

        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(connectionString, commandType, commandText, commandParameters, command => command.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Execute(connectionString, commandType, commandText, commandParameters, command =>
            {
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            return reader.Read() ? Normalize(reader.GetValue(0), ResultType(reader.GetColumnSchema()[0])) : null;
                        }
                    }
                    while (reader.NextResult());
                    return null;
                }
            });
        }

        private static T Execute<T>(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters, Func<MySqlCommand, T> run)
        {
            SqlParameter[] parameters = (commandParameters ?? new SqlParameter[0]).Where(p => p != null).ToArray();
            string sql = commandText;
            try
            {
                using (var connection = new MySqlConnection(MariaDbConnectionString(connectionString)))
                {
                    connection.Open();
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        if (commandType == CommandType.StoredProcedure)
                        {
                            var outputs = new List<KeyValuePair<SqlParameter, string>>();
                            sql = "CALL " + commandText; // what the log shows if the call cannot be built
                            sql = PrepareCall(connection, command, commandText, parameters, outputs);
                            T result = run(command);
                            ReadOutputs(connection, outputs);
                            return result;
                        }
                        if (commandType != CommandType.Text)
                        {
                            throw new NotSupportedException("CommandType." + commandType + " is not supported");
                        }
                        sql = TSqlRewriter.Rewrite(commandText);
                        command.CommandText = sql;
                        foreach (SqlParameter parameter in parameters)
                        {
                            command.Parameters.Add(new MySqlParameter(ParameterName(parameter), InputValue(parameter)));
                        }
                        foreach (string name in TSqlRewriter.VariableNames(commandText))
                        {
                            if (!command.Parameters.Contains(name))
                            {
                                throw new ArgumentException("Must declare the scalar variable \"" + name + "\".");
                            }
                        }
                        return run(command);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("SqlHelper: " + ex.GetType().Name + ": " + ex.Message + Environment.NewLine + "  SQL: " + sql);
                throw;
            }
        }

        private static string MariaDbConnectionString(string connectionString)
        {
            return ConnectionStrings.GetOrAdd(connectionString ?? "", cs => new MySqlConnectionStringBuilder(cs)
            {
                GuidFormat = MySqlGuidFormat.Char36,      // CHAR(36) columns read as Guid (uniqueidentifier)
                TreatTinyAsBoolean = true,                // TINYINT(1) columns read as bool (bit)
                UseAffectedRows = false,                  // an update counts the rows it matched, as on SQL Server
                ConvertZeroDateTime = true,
                AllowUserVariables = true                 // the session variables of OUT parameters
            }.ConnectionString);
        }

        private static string ParameterName(SqlParameter parameter)
        {
            string name = parameter.ParameterName ?? "";
            return name.StartsWith("@", StringComparison.Ordinal) ? name : "@" + name;
        }

        private static object InputValue(SqlParameter parameter)
        {
            object value = parameter.Value;
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            // A string given to a parameter declared numeric, bit or date is converted as SQL Server would.
            Type declared = DeclaredType(parameter.SqlDbType);
            if (value is string && declared != null)
            {
                return System.Convert.ChangeType(value, declared, CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static Type DeclaredType(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.Int:
                    return typeof(int);
                case SqlDbType.BigInt:
                    return typeof(long);
                case SqlDbType.SmallInt:
                    return typeof(short);
                case SqlDbType.TinyInt:
                    return typeof(byte);
                case SqlDbType.Bit:
                    return typeof(bool);
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                    return typeof(decimal);
                case SqlDbType.Float:
                    return typeof(double);
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Date:
                case SqlDbType.DateTime2:
                    return typeof(DateTime);
                default:
                    return null;
            }
        }

        // Builds "SET @out = ...; CALL name(...)" on the command, binding SqlParameters to the routine's parameters by name.
        private static string PrepareCall(MySqlConnection connection, MySqlCommand command, string procedure, SqlParameter[] parameters, List<KeyValuePair<SqlParameter, string>> outputs)
        {
            RoutineParameter[] routine = RoutineParameters(connection, procedure);
            string[] fragments;
            FragmentParameters.TryGetValue(procedure, out fragments);
            var unused = new List<SqlParameter>(parameters);
            var arguments = new List<string>();
            var sql = new StringBuilder();
            foreach (RoutineParameter formal in routine)
            {
                SqlParameter actual = unused.FirstOrDefault(p => formal.Matches(ParameterName(p).Substring(1)));
                if (actual == null)
                {
                    actual = unused.FirstOrDefault(p => formal.MatchesWithPrefix(ParameterName(p).Substring(1)));
                }
                if (actual == null)
                {
                    arguments.Add("NULL");
                    continue;
                }
                unused.Remove(actual);
                string name = ParameterName(actual);
                bool wantsOutput = actual.Direction == ParameterDirection.Output || actual.Direction == ParameterDirection.InputOutput;
                if (formal.Mode == "IN")
                {
                    if (wantsOutput)
                    {
                        throw new ArgumentException("Parameter " + name + " is an output parameter, but " + formal.Name + " of " + procedure + " is IN");
                    }
                    object value = InputValue(actual);
                    if (fragments != null && fragments.Contains(name, StringComparer.OrdinalIgnoreCase) && value is string)
                    {
                        value = TSqlRewriter.Rewrite((string)value);
                    }
                    command.Parameters.Add(new MySqlParameter(name, value));
                    arguments.Add(name);
                    continue;
                }
                string variable = "@_out_" + formal.Name;
                if (actual.Direction == ParameterDirection.Output)
                {
                    sql.Append("SET ").Append(variable).Append(" = NULL; ");
                }
                else
                {
                    command.Parameters.Add(new MySqlParameter(name, InputValue(actual)));
                    sql.Append("SET ").Append(variable).Append(" = ").Append(name).Append("; ");
                }
                if (wantsOutput)
                {
                    outputs.Add(new KeyValuePair<SqlParameter, string>(actual, variable));
                }
                arguments.Add(variable);
            }
            if (unused.Count > 0)
            {
                throw new ArgumentException(ParameterName(unused[0]) + " is not a parameter for procedure " + procedure
                    + (routine.Length == 0 ? " (it has none, or does not exist)" : ""));
            }
            sql.Append("CALL `").Append(procedure.Replace("`", "``")).Append("`(").Append(string.Join(", ", arguments)).Append(")");
            command.CommandText = sql.ToString();
            return command.CommandText;
        }

        private static void ReadOutputs(MySqlConnection connection, List<KeyValuePair<SqlParameter, string>> outputs)
        {
            if (outputs.Count == 0)
            {
                return;
            }
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT " + string.Join(", ", outputs.Select(o => o.Value));
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    reader.Read();
                    for (int i = 0; i < outputs.Count; i++)
                    {
                        SqlParameter parameter = outputs[i].Key;
                        object value = reader.GetValue(i);
                        Type declared = DeclaredType(parameter.SqlDbType);
                        if (!(value is DBNull) && declared != null)
                        {
                            value = System.Convert.ChangeType(value, declared, CultureInfo.InvariantCulture);
                        }
                        else if (value is byte[] && (parameter.SqlDbType == SqlDbType.NVarChar || parameter.SqlDbType == SqlDbType.VarChar))
                        {
                            value = Encoding.UTF8.GetString((byte[])value);
                        }
                        parameter.Value = value;
                    }
                }
            }
        }

        private static RoutineParameter[] RoutineParameters(MySqlConnection connection, string procedure)
        {
            string key = connection.ConnectionString + "|" + connection.Database + "|" + procedure.ToLowerInvariant();
            RoutineParameter[] cached;
            if (Routines.TryGetValue(key, out cached))
            {
                return cached;
            }
            var list = new List<RoutineParameter>();
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT PARAMETER_MODE, PARAMETER_NAME FROM information_schema.PARAMETERS "
                    + "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' "
                    + "AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION";
                command.Parameters.AddWithValue("@name", procedure);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new RoutineParameter(reader.GetString(0).ToUpperInvariant(), reader.GetString(1)));
                    }
                }
            }
            RoutineParameter[] result = list.ToArray();
            if (result.Length > 0)
            {
                Routines[key] = result; // a routine not (yet) there is looked up again next time
            }
            return result;
        }

        private static DataSet ReadDataSet(MySqlDataReader reader)
        {
            var dataSet = new DataSet();
            do
            {
                if (reader.FieldCount == 0)
                {
                    continue;
                }
                ReadOnlyCollection<DbColumn> schema = reader.GetColumnSchema();
                var table = new DataTable(dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count);
                var types = new Type[reader.FieldCount];
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = ResultType(schema[i]);
                    table.Columns.Add(UniqueColumnName(table, reader.GetName(i)), types[i]);
                }
                var values = new object[types.Length];
                table.BeginLoadData();
                while (reader.Read())
                {
                    for (int i = 0; i < types.Length; i++)
                    {
                        values[i] = Normalize(reader.GetValue(i), types[i]);
                    }
                    table.LoadDataRow(values, true);
                }
                table.EndLoadData();
                dataSet.Tables.Add(table);
            }
            while (reader.NextResult());
            return dataSet;
        }

        // Names a column as a DataAdapter does: an unnamed one "Column1", a repeated one "name1", "name2", ...
        private static string UniqueColumnName(DataTable table, string name)
        {
            string baseName = string.IsNullOrEmpty(name) ? "Column" : name;
            string unique = string.IsNullOrEmpty(name) ? "Column1" : name;
            for (int n = 1; table.Columns.Contains(unique); n++)
            {
                unique = baseName + n.ToString(CultureInfo.InvariantCulture);
            }
            return unique;
        }

        // The type SQL Server would give the column.
        private static Type ResultType(DbColumn column)
        {
            Type type = column.DataType ?? typeof(object);
            string typeName = (column.DataTypeName ?? "").ToUpperInvariant();
            if (typeName == "BIT" && column.ColumnSize == 1)
            {
                return typeof(bool);
            }
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint))
            {
                // A column declared BIGINT shows 20 digits; count(*), row_number(), int arithmetic and
                // last_insert_id() are BIGINTs of another width, and int on SQL Server.
                return typeName == "BIGINT" && column.ColumnSize == 20 ? typeof(long) : typeof(int);
            }
            return type;
        }

        private static object Normalize(object value, Type type)
        {
            if (value == null || value is DBNull || value.GetType() == type)
            {
                return value ?? DBNull.Value;
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private sealed class RoutineParameter
        {
            public RoutineParameter(string mode, string name)
            {
                Mode = mode;
                Name = name;
            }

            public string Mode { get; }

            public string Name { get; }

            // Routine parameter "xxx" for SqlParameter "@xxx".
            public bool Matches(string name)
            {
                return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase);
            }

            // Routine parameter "p_xxx" for SqlParameter "@xxx".
            public bool MatchesWithPrefix(string name)
            {
                return string.Equals(Name, "p_" + name, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
