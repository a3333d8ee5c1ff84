/*
 * Checks rating service responses and turns reported failures into exceptions.
 * ValidateServiceResponse finds the RatingResponse, either the object itself or a property named
 * RatingResponse found by reflection. When its Result is false, it passes that response to
 * MakeAndThrow, which joins the error or exception messages into one exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Plugins;

//  WeltaZoWebCore

namespace WeltaZo.Web.Core.Engine
{
    internal class ResponseHelper
    {
        /// <summary>
		/// ValidateServiceResponse
		/// </summary>
		/// <param name="response"></param>
		/// <returns></returns>
		public static void ValidateServiceResponse(object response)
		{
			if (response == null)
			{
				throw new Exception("No response from service.");
			}

			Type rtype = response.GetType();

			if (response is RatingResponse)
			{
				var result = response as RatingResponse;

				if (result.Result == false)
				{
					MakeAndThrow(result);
				}
			}
			// Also checks a wrapping response that exposes a RatingResponse property, so typed
			// responses are validated without knowing their concrete type.
			var propertyInfo = rtype.GetProperty("RatingResponse");
			if (propertyInfo != null)
			{
				var ratingResponse = propertyInfo.GetValue(response, null) as RatingResponse;
				if (ratingResponse != null)
				{
					if (ratingResponse.Result == false)
					{
						MakeAndThrow(ratingResponse);
					}
				}
			}
		}

        public static void MakeAndThrow(RatingResponse response)
        {
            if (response == null)
            {
                throw new ArgumentNullException("RatingResponse"); 
            }
            
            // Error messages are checked first. When any exist, the throw ends the method, so
            // exception-type messages in the same response are not reported. With Result false but
            // neither kind of message, nothing is thrown and validation passes.
            IEnumerable<Message> errors = response.Messages.Where(x => x.Type == MessageType.Error);
            if (errors.Count() > 0)
            {
                MakeAndThrow(errors, MessageType.Error); 
            }
            
            IEnumerable<Message> exceptions = response.Messages.Where(x => x.Type == MessageType.Exception);
            if (exceptions.Count() > 0)
            {
                MakeAndThrow(exceptions, MessageType.Exception); 
            }

        }

        private static void MakeAndThrow(IEnumerable<Message> messages, MessageType type)
        {
            StringBuilder buf = new StringBuilder();
            foreach(Message m in messages)
            {
                // Each message becomes one line: description Bad zip with number 12 gives Bad
                // zip(Error 12).
                buf.AppendFormat("{0}({1} {2}){3}", m.Description, type.ToString(), m.Number, Environment.NewLine); 
            }
            // Exception-type messages surface as a plain Exception, while errors surface as
            // WeltaZoException so callers can tell them apart.
            if (type == MessageType.Exception)
            {
                throw new Exception(buf.ToString());
            }
            else
            {
                throw new WeltaZoException(buf.ToString());
            }
        }
    }
}
