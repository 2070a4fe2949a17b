/*
 * Wraps a string value with flags that pick its database type and size, and AddParameter turns it
 * into a parameter on the given command.
 */
using System;
using System.Data;

namespace Dapper
{
    public sealed class DbString
    {
        public DbString()
        {
            // -1 marks that no length was given, and AddParameter checks for it.
            Length = -1;
        }

        public bool IsAnsi { get; set; }
        public bool IsFixedLength { get; set; }
        public int Length { get; set; }
        public string Value { get; set; }

        public void AddParameter(IDbCommand command, string name)
        {
            if (IsFixedLength && Length == -1)
            {
                throw new InvalidOperationException("If specifying IsFixedLength,  a Length must also be specified");
            }

            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = (object)Value ?? DBNull.Value;

            // With Length -1, a value of up to 4000 characters gets Size 4000, so "abc" gives
            // 4000, while a longer or null value keeps Size -1.
            if (Length == -1 && Value != null && Value.Length <= 4000)
            {
                parameter.Size = 4000;
            }
            else
            {
                parameter.Size = Length;
            }

            if (IsAnsi)
            {
                parameter.DbType = IsFixedLength ? DbType.AnsiStringFixedLength : DbType.AnsiString;
            }
            else
            {
                parameter.DbType = IsFixedLength ? DbType.StringFixedLength : DbType.String;
            }

            command.Parameters.Add(parameter);
        }
    }
}
