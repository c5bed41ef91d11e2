/*
 * Runs module SQL scripts against the database through ISQLHelper. Execute splits a script into
 * batches on GO lines and sends each batch that holds code as its own command. Create first drops
 * an existing programmable object with the given schema and name, then runs its script through
 * Execute, so the script can use a plain CREATE. QuoteName builds bracketed identifiers here and
 * in the trigger manager.
 */
using System;
using System.Text.RegularExpressions;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Wykonuje skrypty modułów: dzieli je na partie po liniach GO, a obiekty programowalne (procedury, funkcje,
    /// widoki, triggery) odtwarza: usuwa istniejący obiekt i tworzy go skryptem.
    /// </summary>
    public class ProcedureCreator : IProcedureCreator
    {
        /// <summary>
        /// A separator is a whole line holding only GO, in any case, optionally followed by a --
        /// comment. For example "go -- end" splits the script, but "GOTO x" does not. The \r? part
        /// lets CRLF line ends match, because in Multiline mode $ matches only before \n.
        /// </summary>
        private static readonly Regex BatchSeparator = new Regex(@"^\s*GO\s*(?:--.*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        private readonly ISQLHelper sqlHelper;

        public ProcedureCreator(ISQLHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        public void Create(string schema, string name, string script)
        {
            // For example, schema "dbo" and name "GetUser" become [dbo].[GetUser]. Single quotes
            // are doubled afterwards so the name can sit inside the N'...' literal.
            var objectName = QuoteName(schema) + "." + QuoteName(name);
            // The type code is read from sys.objects and picks the matching DROP statement. If the
            // object does not exist, @type is NULL and nothing is dropped. Object types outside
            // these four are left in place.
            sqlHelper.ExecuteCommand(
                $"DECLARE @type CHAR(2) = (SELECT [type] FROM sys.objects WHERE [object_id] = OBJECT_ID(N'{objectName.Replace("'", "''")}'));" + Environment.NewLine +
                $"IF @type = 'P' DROP PROCEDURE {objectName}" + Environment.NewLine +
                $"ELSE IF @type IN ('FN', 'IF', 'TF') DROP FUNCTION {objectName}" + Environment.NewLine +
                $"ELSE IF @type = 'V' DROP VIEW {objectName}" + Environment.NewLine +
                $"ELSE IF @type = 'TR' DROP TRIGGER {objectName};");
            Execute(script);
        }

        public void Execute(string script)
        {
            // A null or whitespace-only script does nothing, so a missing resource text does not
            // send an empty command.
            if (string.IsNullOrWhiteSpace(script))
            {
                return;
            }

            // Each batch is run separately and in order. If a batch fails, the exception stops the
            // later batches.
            foreach (var batch in BatchSeparator.Split(script))
            {
                if (HasCode(batch))
                {
                    sqlHelper.ExecuteCommand(batch.Trim());
                }
            }
        }

        internal static string QuoteName(string name)
        {
            // Trim removes any number of leading and trailing brackets, then inner ] characters
            // are doubled. For example "dbo" and "[dbo]" both give [dbo], "a]b" gives [a]]b], and
            // null gives [].
            return "[" + (name ?? string.Empty).Trim('[', ']').Replace("]", "]]") + "]";
        }

        private static bool HasCode(string batch)
        {
            if (string.IsNullOrWhiteSpace(batch))
            {
                return false;
            }
            // A batch counts as code if any line is non-empty and does not start with "--". A
            // batch holding only blank lines and line comments is skipped. Block comments count as
            // code.
            foreach (var line in batch.Split('\n'))
            {
                var text = line.Trim();
                if (text.Length > 0 && !text.StartsWith("--"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
