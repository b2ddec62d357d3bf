/*
 * Defines the fixed set of allowed pairings of product variant and connector variant as shared
 * singleton instances. The private constructor means callers obtain contexts only through the
 * static fields or Get. Get returns one of the listed instances, so results can be compared by
 * reference. Any unlisted pairing throws QwcException.
 */
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces
{
    public class ConnectorContext : IConnectorContext
    {
        public static readonly ConnectorContext Standalone = new ConnectorContext(eProductVariant.Standalone, eConnectorVariant.Standalone);

        public static readonly ConnectorContext QCS_Metadata = new ConnectorContext(eProductVariant.QCS, eConnectorVariant.Metadata);
        public static readonly ConnectorContext QCS_WSP = new ConnectorContext(eProductVariant.QCS, eConnectorVariant.WSP);

        public static readonly ConnectorContext QSEoK_Metadata = new ConnectorContext(eProductVariant.QSEoK, eConnectorVariant.Metadata);
        public static readonly ConnectorContext QSEoK_WSP = new ConnectorContext(eProductVariant.QSEoK, eConnectorVariant.WSP);

        public static readonly ConnectorContext QSEoW_Metadata = new ConnectorContext(eProductVariant.QSEoW, eConnectorVariant.Metadata);
        public static readonly ConnectorContext QSEoW_WSP = new ConnectorContext(eProductVariant.QSEoW, eConnectorVariant.WSP);

        /// <summary>
        /// Static initializers run in textual order, so the instances above exist when this list is
        /// built. Moving the list above them would fill it with nulls.
        /// </summary>
        private static readonly List<IConnectorContext> ValidContexts = new List<IConnectorContext>
        {
            Standalone,
            QCS_Metadata,
            QCS_WSP,
            QSEoK_Metadata,
            QSEoK_WSP,
            QSEoW_Metadata,
            QSEoW_WSP
        };

        public eProductVariant ProductVariant { get; }
        public eConnectorVariant ConnectorVariant { get; }

        public bool IsInStandalone => ProductVariant == eProductVariant.Standalone;
        public bool IsInSense => ProductVariant != eProductVariant.Standalone;
        /// <summary>
        /// True only for QCS or QSEoK paired with WSP; QSEoW_WSP, for example, gives false.
        /// </summary>
        public bool IsGrpc => (ProductVariant == eProductVariant.QCS || ProductVariant == eProductVariant.QSEoK) && (ConnectorVariant == eConnectorVariant.WSP);

        /// <summary>
        /// The connector variant defaults to Metadata. Get(eProductVariant.Standalone) therefore
        /// throws, because the only listed Standalone pairing uses eConnectorVariant.Standalone.
        /// </summary>
        public static IConnectorContext Get(eProductVariant productVariant, eConnectorVariant connectorVariant = eConnectorVariant.Metadata)
        {
            // SingleOrDefault would throw if two entries matched, which relies on every pairing in
            // the list being distinct.
            var validContext = ValidContexts.SingleOrDefault(c => c.ProductVariant == productVariant
                                                                                        && c.ConnectorVariant == connectorVariant);
            if (validContext == null)
            {
                throw new QwcException(string.Format("Cannot create invalid context {0}={1}, {2}={3}", "productVariant", productVariant, "connectorVariant", connectorVariant));
            }

            return validContext;
        }

        private ConnectorContext(eProductVariant productVariant, eConnectorVariant connectorVariant)
        {
            this.ProductVariant = productVariant;
            this.ConnectorVariant = connectorVariant;
        }

        public override string ToString()
        {
            return string.Format("Product={0}, Connector={1}", this.ProductVariant, this.ConnectorVariant);
        }
    }
}
