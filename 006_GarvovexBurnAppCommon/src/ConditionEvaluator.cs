/*
 * Evaluates NCalc condition strings to a boolean. It adds custom functions that read feature-set
 * request states and string properties through the handlers given at construction. It also adds
 * request-state constants so conditions can compare against them. Feature objects use it to choose
 * their initial request state.
 */
using System;
using System.Collections.Generic;
using NCalc;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class ConditionEvaluator : IConditionEvaluator
    {
        private readonly IFeatureHandler _featureHandler;
        private readonly IPropertyHandler _propertyHandler;

        public ConditionEvaluator(IFeatureHandler featureHandler, IPropertyHandler propertyHandler)
        {
            _featureHandler = featureHandler;
            _propertyHandler = propertyHandler;
        }

        public virtual bool EvaluateCondition(string condition)
        {
            var expression = new Expression(condition);            

            // Every function call in the expression passes through this handler. Names are
            // compared ignoring case, and a name that matches none of them leaves Result unset.
            expression.EvaluateFunction += delegate(string name, FunctionArgs functionArgs)
                                               {
                                                   // The argument's parsed text is passed on as
                                                   // written, which may include surrounding single
                                                   // quotes. GetFeatureSetRequest trims them off.
                                                   if (name.Equals("GetFeatureSetRequest",
                                                                   StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result =
                                                           GetFeatureSetRequest(functionArgs.Parameters[0]
                                                                                    .ParsedExpression.ToString());

                                                   // GetProperty yields the property's string value.
                                                   // The RequestState_ functions below return 2, 4, 0
                                                   // and 5, the Burn RequestState numbers for Absent,
                                                   // Present, None and Repair, so
                                                   // GetFeatureSetRequest('X') = RequestState_Present()
                                                   // compares like with like.
                                                   if (name.Equals("GetProperty", StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result =
                                                           _propertyHandler.GetStringProperty(
                                                               functionArgs.Parameters[0].ParsedExpression.ToString());


                                                   //Not installed
                                                   if (name.Equals("RequestState_Absent", StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result = 2;

                                                   //Install
                                                   if (name.Equals("RequestState_Present", StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result = 4;

                                                   //Keep current status / product is installed
                                                   if (name.Equals("RequestState_None", StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result = 0;

                                                   //Reinstall
                                                   if (name.Equals("RequestState_Repair", StringComparison.InvariantCultureIgnoreCase))
                                                       functionArgs.Result = 5;
                                               };

            // Evaluation happens here, so a syntax error in the condition, or an unknown feature
            // set, throws from this call.
            var result = expression.Evaluate();

            try
            {
                // Unboxing requires a boolean result. A condition such as "1 + 1" evaluates to an
                // integer and is reported as an InvalidCastException that includes the value.
                return (bool) result;
            }
            catch (InvalidCastException e)
            {
                throw new InvalidCastException("Condition evaluation must return a boolean, but returned: " +
                                               result +" Message: " + e.Message);
            }
        }

        private int GetFeatureSetRequest(string featureSet)
        {
            // Quotes are trimmed at both ends, so "'Core'" becomes "Core" before the dictionary
            // lookup.
            featureSet = featureSet.Trim(new[] {'\''});
            try
            {
                // The enum is cast to int to match the numbers returned by the RequestState_
                // functions. A missing name throws KeyNotFoundException, which is rewrapped with
                // the set name.
                return (int) _featureHandler.FeatureSets[featureSet].RequestState;
            }
            catch (KeyNotFoundException e)
            {
                throw new Exception("Error in condition DialogControlEvent condition evaluation. The feature set " +
                                    featureSet + " does not exist. Message: " + e.Message);
            }
        }
    }
}
