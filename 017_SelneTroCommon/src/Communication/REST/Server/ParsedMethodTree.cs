/*
 * Indexes REST handler methods in a tree and finds the methods a request URL can reach. While the
 * tree is unlocked, Add turns each method's HTTP verb, root path and own path parts into a chain
 * of nodes and stores the method as a leaf at the end. Literal segments are keyed by text and
 * parameter segments by parameter type. Once Locked is set, Lookup splits the request URL the same
 * way and follows every branch that fits, returning all leaves it reaches.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SelneTro.Common.Communication.Server;
    using SelneTro.Common.Exceptions;
    using SelneTro.Communication.Communication;
    using SelneTro.ExtendedFramework.Comparers;

    public class ParsedMethodTree : IParsedMethodTree
    {
        /// <summary>
        /// Only '/' separates segments, and empty entries are dropped, so "a//b/" yields two parts.
        /// </summary>
        private static readonly char[] _pathSplitChars = new char[] { '/' };
        /// <summary>
        /// CreateRoot replaces this node with a new tree on construction and on Clear.
        /// </summary>
        internal Node _root;

        public ParsedMethodTree()
        {
            this.CreateRoot();
        }

        /// <summary>
        /// Works as a phase switch: Add and Clear throw while it is true, and Lookup throws while
        /// it is false.
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Number of methods added since the last CreateRoot.
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Builds a new list on each read by visiting every node in pre-order and gathering its
        /// leaves.
        /// </summary>
        public IList<ParsedMethod> Methods
        {
            get
            {
                var methods = new List<ParsedMethod>();
                this.Traverse(this._root, n => methods.AddRange(n.MethodLeaves));
                return methods;
            }
        }

        public void Add(ParsedMethod parsedMethod)
        {
            if (this.Locked)
            {
                throw new InvalidOperationException("ParsedMethodTree is locked");
            }

            if (parsedMethod == null || !parsedMethod.IsValid)
            {
                throw new InvalidOperationException("ParsedMethodTree does not accept invalid parsedMethods");
            }

            // Walk removes the matched prefix from path, so afterwards path holds only the parts
            // that no existing node covers, and CreateLineage builds nodes for just those.
            IList<ParsedMethod.PathPart> path = CreatePath(parsedMethod);

            Node node = this.Walk(path, this._root);
            if (path.Any())
            {
                node = this.CreateLineage(path, node);
            }

            // Only methods that end on the same node are compared, and any whose parameter
            // signature is not distinct from the new one is a conflict.
            ParsedMethod similarMethod = node.MethodLeaves.FirstOrDefault(pm => !ParsedMethod.DistinctQueryParameterSignature(parsedMethod, pm, true));
            if (similarMethod != null)
            {
                throw new RESTEngineException("Method " + parsedMethod.MethodFullName + " have the same REST signature as method " + similarMethod.MethodFullName);
            }

            this.AddLeaf(node, parsedMethod);
        }

        public void Clear()
        {
            if (this.Locked)
            {
                throw new InvalidOperationException("ParsedMethodTree is locked");
            }

            this.CreateRoot();
        }

        public IList<ParsedMethod> Lookup(IHttpListenerRequestWrapper request, string restServerRootPath)
        {
            if (!this.Locked)
            {
                throw new InvalidOperationException("ParsedMethodTree is not finalized (locked)");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            IList<ParsedMethod.PathPart> path = CreatePath(request, restServerRootPath);

            return this.Lookup(path, this._root);
        }

        internal static IList<ParsedMethod.PathPart> CreatePath(ParsedMethod parsedMethod)
        {
            // The verb comes first so that it matches one of the root's per-method children; it is
            // followed by the root path segments and then the method's own parts, which may carry
            // identifiers for parameters.
            var parts = new List<ParsedMethod.PathPart> { new ParsedMethod.PathPart { Value = parsedMethod.HTTPMethod.ToString() } };
            parts.AddRange(parsedMethod.RootPath.Split(_pathSplitChars, StringSplitOptions.RemoveEmptyEntries).Select(p => new ParsedMethod.PathPart { Value = p }));
            parts.AddRange(parsedMethod.PathParts);
            return parts;
        }

        internal static IList<ParsedMethod.PathPart> CreatePath(IHttpListenerRequestWrapper request, string restServerRootPath)
        {
            // Skips the leading slash plus the server root path. For example, AbsolutePath
            // "/api/users/5" with root "api" gives "/users/5", which splits into "users" and "5".
            // Math.Min keeps the start index inside the string when the path is shorter than the
            // root.
            string path = request.Url.AbsolutePath.Substring(Math.Min((restServerRootPath == null ? 0 : restServerRootPath.Length) + 1, request.Url.AbsolutePath.Length));

            // Request parts carry only a Value, so TryGetChild matches them against literal
            // children only, and Lookup tests them against parameter children by conversion.
            var parts = new List<ParsedMethod.PathPart> { new ParsedMethod.PathPart { Value = request.HttpMethod } };
            parts.AddRange(path.Split(_pathSplitChars, StringSplitOptions.RemoveEmptyEntries).Select(p => new ParsedMethod.PathPart { Value = p }));
            return parts;
        }

        /// <summary>
        /// Follows existing children while the next part matches, removing each matched part from
        /// path; the first unmatched part is put back, and the deepest matched node is returned.
        /// </summary>
        internal Node Walk(IList<ParsedMethod.PathPart> path, Node node)
        {
            while (path.Any())
            {
                Node child;
                ParsedMethod.PathPart part = path.First();
                path.RemoveAt(0);
                if (this.TryGetChild(node, part, out child))
                {
                    node = child;
                    continue;
                }

                path.Insert(0, part);
                break;
            }

            return node;
        }

        /// <summary>
        /// Depth-first pre-order: the node itself, then its literal children, then its parameter
        /// children.
        /// </summary>
        internal void Traverse(Node node, Action<Node> action)
        {
            action(node);
            foreach (Node child in node.ChildNodes.Values.Union(node.ParameterChildNodes.Values))
            {
                this.Traverse(child, action);
            }
        }

        /// <summary>
        /// Gives every part a new node, labelled "identifier(TypeName)" and keyed by type for
        /// parameters, or keyed by text otherwise, and returns the last node created.
        /// </summary>
        private Node CreateLineage(IEnumerable<ParsedMethod.PathPart> path, Node ancestor)
        {
            foreach (ParsedMethod.PathPart part in path)
            {
                Node lineage;
                if (part.HasIdentifier)
                {
                    lineage = new Node(part.Identifier + "(" + part.Type.Name + ")");
                    ancestor.ParameterChildNodes[part.Type] = lineage;
                }
                else
                {
                    lineage = new Node(part.Value);
                    ancestor.ChildNodes[part.Value] = lineage;
                }

                ancestor = lineage;
            }

            return ancestor;
        }

        private void AddLeaf(Node node, ParsedMethod parsedMethod)
        {
            node.MethodLeaves.Add(parsedMethod);
            this.Count++;
        }

        /// <summary>
        /// Takes the first part and recurses into each parameter child whose type can convert the
        /// decoded segment and into the literal child with the same text, concatenating the results
        /// with parameter matches first. With "GET", "users", "5" and both an int parameter node
        /// and a literal "5" under "users", leaves from both are returned. An empty path returns
        /// the current node's leaves, and because the loop body always returns, it runs at most
        /// once per call.
        /// </summary>
        private IList<ParsedMethod> Lookup(IList<ParsedMethod.PathPart> path, Node node)
        {
            while (path.Any())
            {
                var methods = new List<ParsedMethod>();

                ParsedMethod.PathPart part = path.First();
                path.RemoveAt(0);

                foreach (KeyValuePair<Type, Node> kvp in node.ParameterChildNodes)
                {
                    if (Converter.CanConvertValue(HttpConstants.DecodeString(part.Value), kvp.Key))
                    {
                        // Each branch gets its own copy because the recursion removes parts from
                        // the list it is given.
                        methods.AddRange(this.Lookup(new List<ParsedMethod.PathPart>(path), kvp.Value));
                    }
                }

                Node child;
                if (this.TryGetChild(node, part, out child))
                {
                    methods.AddRange(this.Lookup(new List<ParsedMethod.PathPart>(path), child));
                }

                return methods;
            }

            return node.MethodLeaves;
        }

        private void CreateRoot()
        {
            this._root = new Node("ROOT");

            // Creates one child per HTTP method name except Undefined, so the verb at the head of
            // every path has a starting node.
            foreach (string method in Enum.GetNames(typeof(HTTPMethod)))
            {
                if (method == HTTPMethod.Undefined.ToString())
                {
                    continue;
                }

                this._root.ChildNodes[method] = new Node(method);
            }

            this.Count = 0;
        }

        private bool TryGetChild(Node node, ParsedMethod.PathPart part, out Node child)
        {
            child = null;
            // A part with an identifier matches by Type, so two parameters of the same type at the
            // same position share one node; other parts match by text.
            return part.HasIdentifier
                       ? node.ParameterChildNodes != null && node.ParameterChildNodes.TryGetValue(part.Type, out child)
                       : node.ChildNodes != null && node.ChildNodes.TryGetValue(part.Value, out child);
        }

        [System.Diagnostics.DebuggerDisplay("ParsedMethodTree.Node: {PathPart}")]
        internal class Node
        {
            public Node(string pathPart)
            {
                this.PathPart = pathPart;
                // Keys ignore case, so "Users" and "users" lead to the same node.
                this.ChildNodes = new Dictionary<string, Node>(new CaseInsensitiveStringEqualityComparer());
                this.ParameterChildNodes = new Dictionary<Type, Node>();
                this.MethodLeaves = new List<ParsedMethod>();
            }

            public string PathPart { get; private set; }

            public Dictionary<string, Node> ChildNodes { get; private set; }

            public Dictionary<Type, Node> ParameterChildNodes { get; private set; }

            /// <summary>
            /// Methods whose full path ends at this node.
            /// </summary>
            public IList<ParsedMethod> MethodLeaves { get; private set; }
        }
    }
}
