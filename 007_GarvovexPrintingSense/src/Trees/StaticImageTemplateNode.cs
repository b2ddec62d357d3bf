/*
 * Describes a static image placed at a fixed position. CreateContentNodeRequest requires proxyUrl
 * and builds the request from the output image settings, URL, origin, QUrl, data path and
 * visualization type. ApplyResponse wraps the returned bytes unchanged in one
 * FloatingImageContentNode flagged IsStaticImage. ApplyFailure gives an empty one at the same
 * spot.
 */
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Sense.Requests;
using SelneTro.Common.Communication.REST.Server;
using System;
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Trees
{
    public class StaticImageTemplateNode : OnlineTemplateNode, IHasFloatingPosition, IHasZIndex
    {
        public ImageSettings CaptureImageSettings { get; set; }
        public ImageSettings OutputImageSettings { get; set; }
        public string Url { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }

        public GarvovexVizualizationType GarvovexVizualizationType { get; set; }
        public string QUrl { get; set; }
        public string Origin { get; set; }

        public string DataPath { get; set; }

        public string ThemeName { get; set; }
        public ICallContext CallContext { get; set; }

        public override IContentNodeRequest CreateContentNodeRequest(TcTransformationContext config)
        {
            if (!config.Configuration.VariableMap.ContainsKey("proxyUrl"))
                throw new Exception(string.Format("{0} variable is required", "proxyUrl"));

            // The output settings, not the capture settings, go into the request, and no
            // connection string is built.
            return new StaticImageContentNodeRequest(OutputImageSettings, CallContext, Url, Origin, QUrl, DataPath, GarvovexVizualizationType);
        }

        /// <summary>
        /// Unlike the chart nodes, nothing is resized here; the bytes are used as returned. Any
        /// response other than ImageContentNodeResponse throws.
        /// </summary>
        public override IEnumerable<ContentNode> ApplyResponse(IContentNodeResponse response, TcTransformationContext config)
        {
            var r = response as ImageContentNodeResponse;
            if (r == null)
                throw new Exception("Wrong content node response type");

            var n = (StaticImageTemplateNode)this;
            var node = new FloatingImageContentNode
            {
                RawBytes = r.RawData,
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex,
                IsStaticImage = true
            };

            return new[] { node };
        }

        /// <summary>
        /// Zero bytes keep the slot, position and static flag, so the layout matches a successful
        /// render.
        /// </summary>
        public override IEnumerable<ContentNode> ApplyFailure(FailureContentNodeResponse response, TcTransformationContext config)
        {
            var n = (StaticImageTemplateNode)this;
            return new[] { new FloatingImageContentNode
            {
                RawBytes = new byte[0],
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex,
                IsStaticImage = true
            } };
        }
    }
}
