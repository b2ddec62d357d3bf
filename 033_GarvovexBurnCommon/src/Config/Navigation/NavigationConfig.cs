/*
 * Root settings for a setup flow: product settings, a button layout, progress results, and a map
 * from each view flow to the function that evaluates a button press into a flow result. The
 * constructor creates the button layout, the map and the progress results, so callers can register
 * flows and record progress immediately without null checks.
 */
using System;
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Config.Navigation
{
    public class NavigationConfig : IRootConfig, IConfig, IUiConfig, IProductConfig
    {
        public NavigationConfig(ProductConfig productConfig)
        {
            ProductConfig = productConfig;
            ButtonConfig = new ButtonConfig();
            ViewFlows = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>();
            ProgressResults = new ProgressResults();
        }

        public ProductConfig ProductConfig { get; set; }
        public ButtonConfig ButtonConfig { get; set; }
        public ProgressResults ProgressResults { get; set; }

        public Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>> ViewFlows { get; set; }
    }
}
