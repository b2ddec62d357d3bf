// Part of the Salesforce stand-in: the organization's objects and records (read from the data
// file) and the SOQL it answers: SELECT fields, parent fields (Account.Name) and child subqueries
// ((SELECT LastName FROM Contacts)) FROM an object [WHERE field op value {AND|OR ...}]
// [ORDER BY field [ASC|DESC]] [LIMIT n], op one of = != < > <= >= LIKE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SalesforceApi
{
    /// <summary>An API error: its exception code and message.</summary>
    public class SalesforceException : Exception
    {
        public SalesforceException(string code, string message) : base(message)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }

    public class SObjectField
    {
        public string Name, Type, ReferenceTo, Relationship;
    }

    public class ChildRelationship
    {
        public string Name, Object, Field;
    }

    public class SObjectType
    {
        public string Name;
        public bool Queryable;
        public List<SObjectField> Fields;
        public List<ChildRelationship> Children;
        public List<Dictionary<string, string>> Records;

        public SObjectField Field(string name)
        {
            return Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new SalesforceException("INVALID_FIELD", "No such column '" + name + "' on entity '" + Name + "'.");
        }
    }

    public class Org
    {
        public Org(string dataFile)
        {
            var root = XElement.Load(dataFile);
            Username = (string)root.Attribute("username");
            Password = (string)root.Attribute("password");
            Token = (string)root.Attribute("token") ?? string.Empty;
            PageSize = (int?)root.Attribute("pageSize") ?? 500;
            Types = root.Elements("object").Select(o => new SObjectType
            {
                Name = (string)o.Attribute("name"),
                Queryable = (bool?)o.Attribute("queryable") ?? true,
                Fields = o.Elements("field").Select(f => new SObjectField { Name = (string)f.Attribute("name"), Type = (string)f.Attribute("type"), ReferenceTo = (string)f.Attribute("referenceTo"), Relationship = (string)f.Attribute("relationship") }).ToList(),
                Children = o.Elements("child").Select(c => new ChildRelationship { Name = (string)c.Attribute("relationship"), Object = (string)c.Attribute("object"), Field = (string)c.Attribute("field") }).ToList(),
                Records = o.Elements("record").Select(r => r.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value, StringComparer.OrdinalIgnoreCase)).ToList(),
            }).ToList();
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
        public string Token { get; private set; }
        public int PageSize { get; private set; }
        public List<SObjectType> Types { get; private set; }

        public SObjectType Type(string name)
        {
            return Types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new SalesforceException("INVALID_TYPE", "sObject type '" + name + "' is not supported.");
        }

        /// <summary>The value of a field or a parent path (Account.Name) of the record; null when empty.</summary>
        public string Value(SObjectType type, Dictionary<string, string> record, string path)
        {
            int dot = path.IndexOf('.');
            if (dot < 0) return record.TryGetValue(type.Field(path).Name, out var value) ? value : null;
            var parent = Parent(type, record, path.Substring(0, dot), out var parentType);
            return parent == null ? null : Value(parentType, parent, path.Substring(dot + 1));
        }

        /// <summary>The record a relationship (the reference field's relationship name) points to, or null.</summary>
        public Dictionary<string, string> Parent(SObjectType type, Dictionary<string, string> record, string relationship, out SObjectType parentType)
        {
            var field = Reference(type, relationship);
            parentType = Type(field.ReferenceTo);
            record.TryGetValue(field.Name, out var id);
            return parentType.Records.FirstOrDefault(r => r.TryGetValue("Id", out var parentId) && parentId == id);
        }

        public SObjectField Reference(SObjectType type, string relationship)
        {
            return type.Fields.FirstOrDefault(f => string.Equals(f.Relationship, relationship, StringComparison.OrdinalIgnoreCase))
                ?? throw new SalesforceException("INVALID_FIELD", "Didn't understand relationship '" + relationship + "' in field path.");
        }

        public ChildRelationship Child(SObjectType type, string relationship)
        {
            return type.Children.FirstOrDefault(c => string.Equals(c.Name, relationship, StringComparison.OrdinalIgnoreCase))
                ?? throw new SalesforceException("INVALID_TYPE", "Didn't understand relationship '" + relationship + "' in FROM part of query call.");
        }
    }

    /// <summary>One selected item: a field, a parent relationship with its fields, or a child subquery.</summary>
    public class Selection
    {
        public string Name;
        public List<Selection> Fields;
        public SoqlQuery Subquery;
    }

    public class SoqlQuery
    {
        private static readonly Regex Tokens = new Regex(@"\s*('(?:\\.|[^'\\])*'|!=|<=|>=|[(),=<>]|[^\s(),=<>!']+)");
        private readonly List<string> tokens;
        private int position;
        private Func<Org, SObjectType, Dictionary<string, string>, bool> where = (o, t, r) => true;

        public string Object { get; private set; }
        /// <summary>The selected paths as written, subqueries left out.</summary>
        public List<string> Paths { get; } = new List<string>();
        public List<Selection> Selections { get; } = new List<Selection>();
        public string OrderBy { get; private set; }
        public bool Descending { get; private set; }
        public int? Limit { get; private set; }

        private SoqlQuery(List<string> tokens, ref int position)
        {
            this.tokens = tokens;
            this.position = position;
            Expect("SELECT");
            do
            {
                if (Accept("("))
                {
                    var subquery = new SoqlQuery(tokens, ref this.position);
                    Expect(")");
                    Selections.Add(new Selection { Name = subquery.Object, Subquery = subquery });
                }
                else
                {
                    var path = Next();
                    Paths.Add(path);
                    Add(Selections, path.Split('.'), 0);
                }
            }
            while (Accept(","));
            Expect("FROM");
            Object = Next();
            if (Accept("WHERE")) where = Condition();
            // Only one ORDER BY field is read, and NULLS FIRST or NULLS LAST is not parsed, so
            // either ends in MALFORMED_QUERY in this stub, unlike Salesforce, which accepts
            // several fields and a null order.
            if (Accept("ORDER"))
            {
                Expect("BY");
                OrderBy = Next();
                Descending = Accept("DESC");
                if (!Descending) Accept("ASC");
            }
            // OFFSET is not parsed and ends in MALFORMED_QUERY in this stub, unlike Salesforce,
            // which accepts it after LIMIT.
            if (Accept("LIMIT")) Limit = int.Parse(Next(), CultureInfo.InvariantCulture);
            position = this.position;
        }

        public static SoqlQuery Parse(string text)
        {
            var tokens = Tokens.Matches(text).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            int position = 0;
            var query = new SoqlQuery(tokens, ref position);
            if (position < tokens.Count) throw Malformed("unexpected token: '" + tokens[position] + "'");
            return query;
        }

        /// <summary>The object's records that pass the filter, in order, at most Limit of them; the selection is checked first.</summary>
        public List<Dictionary<string, string>> Run(Org org, SObjectType type, IEnumerable<Dictionary<string, string>> records)
        {
            Check(org, type, Selections);
            var result = records.Where(r => where(org, type, r)).ToList();
            if (OrderBy != null)
            {
                Func<Dictionary<string, string>, string> key = r => org.Value(type, r, OrderBy);
                result = (Descending ? result.OrderByDescending(key, Comparer<string>.Create(Compare)) : result.OrderBy(key, Comparer<string>.Create(Compare))).ToList();
            }
            return Limit.HasValue ? result.Take(Limit.Value).ToList() : result;
        }

        /// <summary>Numbers compare as numbers, other values as text without case; null comes first.</summary>
        public static int Compare(string a, string b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) return x.CompareTo(y);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static void Check(Org org, SObjectType type, List<Selection> selections)
        {
            foreach (var selection in selections)
            {
                if (selection.Subquery != null) Check(org, org.Type(org.Child(type, selection.Name).Object), selection.Subquery.Selections);
                else if (selection.Fields != null) Check(org, org.Type(org.Reference(type, selection.Name).ReferenceTo), selection.Fields);
                else type.Field(selection.Name);
            }
        }

        private static void Add(List<Selection> selections, string[] path, int index)
        {
            var selection = selections.FirstOrDefault(s => s.Subquery == null && string.Equals(s.Name, path[index], StringComparison.OrdinalIgnoreCase));
            if (index == path.Length - 1)
            {
                if (selection == null) selections.Add(new Selection { Name = path[index] });
                return;
            }
            if (selection == null) selections.Add(selection = new Selection { Name = path[index], Fields = new List<Selection>() });
            Add(selection.Fields, path, index + 1);
        }

        private Func<Org, SObjectType, Dictionary<string, string>, bool> Condition()
        {
            var left = Term();
            while (Accept("OR"))
            {
                var a = left;
                var b = Term();
                left = (o, t, r) => a(o, t, r) || b(o, t, r);
            }
            return left;
        }

        private Func<Org, SObjectType, Dictionary<string, string>, bool> Term()
        {
            var left = Factor();
            while (Accept("AND"))
            {
                var a = left;
                var b = Factor();
                left = (o, t, r) => a(o, t, r) && b(o, t, r);
            }
            return left;
        }

        private Func<Org, SObjectType, Dictionary<string, string>, bool> Factor()
        {
            if (Accept("("))
            {
                var inner = Condition();
                Expect(")");
                return inner;
            }
            var field = Next();
            var op = Next().ToUpperInvariant();
            var literal = Next();
            string value = literal.StartsWith("'") ? Regex.Unescape(literal.Substring(1, literal.Length - 2)) : literal.ToLowerInvariant() == "null" ? null : literal;
            // Operators other than these, such as IN, NOT IN, INCLUDES and EXCLUDES, end here in
            // MALFORMED_QUERY in this stub, unlike Salesforce, which accepts them.
            switch (op)
            {
                case "=": return (o, t, r) => value == null ? o.Value(t, r, field) == null : Compare(o.Value(t, r, field), value) == 0;
                case "!=": return (o, t, r) => value == null ? o.Value(t, r, field) != null : Compare(o.Value(t, r, field), value) != 0;
                case "<": return (o, t, r) => o.Value(t, r, field) != null && Compare(o.Value(t, r, field), value) < 0;
                case ">": return (o, t, r) => o.Value(t, r, field) != null && Compare(o.Value(t, r, field), value) > 0;
                case "<=": return (o, t, r) => o.Value(t, r, field) != null && Compare(o.Value(t, r, field), value) <= 0;
                case ">=": return (o, t, r) => o.Value(t, r, field) != null && Compare(o.Value(t, r, field), value) >= 0;
                case "LIKE":
                    var pattern = new Regex("^" + Regex.Escape(value ?? string.Empty).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);
                    return (o, t, r) => o.Value(t, r, field) != null && pattern.IsMatch(o.Value(t, r, field));
                default:
                    throw Malformed("unexpected token: '" + op + "'");
            }
        }

        private string Next()
        {
            if (position >= tokens.Count) throw Malformed("unexpected end of query");
            return tokens[position++];
        }

        private bool Accept(string keyword)
        {
            if (position >= tokens.Count || !string.Equals(tokens[position], keyword, StringComparison.OrdinalIgnoreCase)) return false;
            position++;
            return true;
        }

        private void Expect(string keyword)
        {
            if (!Accept(keyword)) throw Malformed("expecting '" + keyword + "', found '" + (position < tokens.Count ? tokens[position] : "end of query") + "'");
        }

        private static SalesforceException Malformed(string message)
        {
            return new SalesforceException("MALFORMED_QUERY", message);
        }
    }
}
