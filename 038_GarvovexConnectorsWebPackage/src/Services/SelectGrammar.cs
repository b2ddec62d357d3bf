/*
 * Defines the Irony grammar for statements of the form SELECT fields-or-* FROM table, with an
 * optional WITH PROPERTIES (name='value', ...) list and an optional trailing semicolon. The
 * terminal and non-terminal names set here are the same strings the query parser searches for in
 * the parse tree, so renaming any of them breaks that lookup.
 */
using System.Collections.Generic;
using Irony.Parsing;

namespace Garvovex.Connectors.WebPackage.Services
{
    public class SelectGrammar : Grammar
    {
        public static readonly string FieldName = "field";
        public static readonly string TableName = "table";
        public static readonly string PropertyName = "property";

        /// <summary>
        /// Passing false makes the grammar case-insensitive, so "select" and "SELECT" both match.
        /// </summary>
        public SelectGrammar()
            : base(false)
        {
            var comment = new CommentTerminal("comment", "/*", "*/");
            // A line comment ends at either a Unix or a Windows line break.
            var line_comment = new CommentTerminal("line_comment", "//", "\n", "\r\n");



            // Configure comments: /* */ and //
            NonGrammarTerminals.Add(comment);
            // Non-grammar terminals are skipped by the scanner, so comments may appear anywhere
            // between tokens.
            NonGrammarTerminals.Add(line_comment);

            // Some terminals: strings and identifiers. Identifiers can contain non-Latin-English characters.
            var StringLiteral = new StringLiteral("string", "'", StringOptions.AllowsDoubledQuote | StringOptions.AllowsLineBreak | StringOptions.NoEscapes);
            // These letter categories let field and property names start with and contain
            // non-Latin letters.
            var charCategories = new[]
            {
                System.Globalization.UnicodeCategory.UppercaseLetter,
                System.Globalization.UnicodeCategory.LowercaseLetter,
                System.Globalization.UnicodeCategory.TitlecaseLetter,
                System.Globalization.UnicodeCategory.OtherLetter,
                System.Globalization.UnicodeCategory.LetterNumber
            };
            var Identifier = TerminalFactory.CreateSqlExtIdentifier(this, FieldName);
            Identifier.StartCharCategories.AddRange(charCategories);
            Identifier.CharCategories.AddRange(charCategories);
            // Table names get the factory's default identifier characters only; the extra letter
            // categories are not added to them.
            IdentifierTerminal TableIdentifier = TerminalFactory.CreateSqlExtIdentifier(this, TableName);
            IdentifierTerminal PropertyIdentifier = TerminalFactory.CreateSqlExtIdentifier(this, PropertyName);
            PropertyIdentifier.StartCharCategories.AddRange(charCategories);
            PropertyIdentifier.CharCategories.AddRange(charCategories);

            // Non-terminals
            var comma = ToTerm(",");
            var key_Select = ToTerm("SELECT");
            var key_From = ToTerm("FROM");
            // "WITH PROPERTIES" is a single multi-word keyword term.
            var key_WithProps = ToTerm("WITH PROPERTIES");
            var stmt = new NonTerminal("stmt");
            var selectStmt = new NonTerminal("selectStmt");
            var fieldList = new NonTerminal("fieldList");
            var fieldItemList = new NonTerminal("fieldItemList");
            var fieldItem = new NonTerminal("fieldItem");
            var fromClause = new NonTerminal("fromClause");
            var withPropertiesStmt = new NonTerminal("withPropertiesStmt");
            var withPropertiesList = new NonTerminal("withPropertiesList");
            var withProperty = new NonTerminal("withProperty");
            var term = new NonTerminal("term");
            var semiColonOpt = new NonTerminal("semiColonOpt");

            // Grammar rules
            Root = stmt;
            stmt.Rule = selectStmt + semiColonOpt;
            selectStmt.Rule = key_Select + fieldList + fromClause + withPropertiesStmt;
            // The query parser detects SELECT * by finding a "*" child under fieldList.
            fieldList.Rule = fieldItemList | "*";
            // Requires one or more field items separated by commas.
            fieldItemList.Rule = MakePlusRule(fieldItemList, comma, fieldItem);
            fieldItem.Rule = Identifier;
            fromClause.Rule = key_From + TableIdentifier;
            // Because of Empty, the whole WITH PROPERTIES clause may be omitted.
            withPropertiesStmt.Rule = Empty | key_WithProps + "(" + withPropertiesList + ")";
            withPropertiesList.Rule = MakePlusRule(withPropertiesList, comma, withProperty);
            // An empty item is allowed, so a list such as "()" parses. The parser skips the
            // resulting zero-child nodes.
            withProperty.Rule = Empty | PropertyIdentifier + "=" + term;
            // An empty term lets "name=" parse; the parser then expects two children and stores an
            // empty value.
            term.Rule = Empty | StringLiteral;
            semiColonOpt.Rule = Empty | ";";

            // Punctuation is dropped from the tree, so property nodes keep only the name, "=" and
            // the value.
            MarkPunctuation(",", "(", ")");
            MarkPunctuation(semiColonOpt);
            // Transient nodes are replaced by their child. That puts selectStmt directly under the
            // root and the string literal directly under withProperty.
            MarkTransient(stmt, term);
        }
    }
}
