using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Integration.DataObjects.Rating
{
    /// <summary>
    /// This class provides functionality to standardize creating RatingResponse instances as both a successful 
    /// response or as a fault response.  The purpose of this class is to keep the getter implementations streamlined 
    /// and consistent.
    /// </summary>
    public sealed class RatingResponseBuilder
    {
        private static readonly int EXCEPTION_MESSAGE_LIST_MAX_COUNT = 7;

        /// <summary>
        /// Private constructor
        /// </summary>
        private RatingResponseBuilder() { }

        /// <summary>
        /// Build a success response with no message annotation
        /// </summary>
        public static RatingResponse GetSuccess()
        {
            return new RatingResponse()
            {
                Result = true
            };
        }

        /// <summary>
        /// Helper method for an instruction with a single description
        /// </summary>
        public static RatingResponse GetSuccess(string description)
        {
            RatingResponse response = GetSuccess();

            Message message = GetInstructionMessage(description);

            response.Messages = new Message[] { message };

            return response;
        }

        /// <summary>
        /// Helper method for an instruction with a list of descriptions
        /// </summary>
        public static RatingResponse GetSuccess(System.Collections.IList descriptions)
        {
            RatingResponse response = GetSuccess();

            var messages = new List<Message>(descriptions.Count);

            foreach (object description in descriptions)
            {
                // Each entry is turned into text with ToString, so a null entry throws.
                messages.Add(GetInstructionMessage(description.ToString()));
            }

            response.Messages = messages.ToArray();

            return response;
        }

        /// <summary>
        /// Helper method to create an instruction message
        /// </summary>
        public static Message GetInstructionMessage(string description)
        {
            // Instruction messages built here always carry number 0.
            return new Message()
            {
                Number = 0,
                Type = MessageType.Instruction,
                Description = description
            };
        }

        /// <summary>
        /// Build a FAULT response from the exception argument
        /// </summary>
        public static RatingResponse GetFaultResponse(Exception ex)
        {
            if (IsLoggable(ex))
            {
                SimpleLogging debugLogger = new SimpleLogging();
                debugLogger.Log(ex);
            }

            RatingResponse result = new RatingResponse()
            {
                Result = false
            };

            // -1 is the number kept by any exception that matches none of the typed branches
            // below. The same value is passed down to every inner exception.
            int number = -1;

            List<Message> messages = new List<Message>();

            BuildMessageList(ex, messages, number, true);

            result.Messages = messages.ToArray();

            return result;
        }

        /// <summary>
        /// Recursively build the message list
        /// </summary>
        public static void BuildMessageList(Exception ex, List<Message> messages, int number, bool deep)
        {
            // The recursion ends here when the inner-exception chain runs out.
            if (ex == null)
            {
                return;
            }

            Message message = new Message();
            message.Number = number;
            message.Type = MessageType.Fault;

            // Branches are tried in order and only the first match applies, so an exception
            // matching several types is classified by the earliest one. Keep the narrower WeltaZo
            // types ahead of the WeltaZoException branch.
            if (ex is NotSupportedException)
            {
                message.Type = MessageType.Fault;
                message.Number = 950;
            }
            else if (ex is DataAccessException)
            {
                var diEx = ex as DataAccessException;
                message.Type = MessageType.Fault;
                message.Number = diEx.Number;
            }
            else if (ex is WeltaZoInstructionException)
            {
                var diEx = ex as WeltaZoInstructionException;
                message.Type = MessageType.Instruction;
                message.Number = diEx.Number;
            }
            else if (ex is WeltaZoRuleException)
            {
               var diEx = ex as WeltaZoRuleException;
                message.Type = MessageType.Rule;
                message.Number = diEx.Number;
            }
            else if (ex is WeltaZoFaultException)
            {
                var diEx = ex as WeltaZoFaultException;
                message.Type = MessageType.Fault;
                message.Number = diEx.Number;
            }
            else if (ex is WeltaZoException)
            {
                var diEx = ex as WeltaZoException;
                // A positive number is reported as a fault. Zero or a negative number is reported
                // as an instruction.
                message.Type = diEx.Number > 0 ? MessageType.Fault : MessageType.Instruction;
                message.Number = diEx.Number;
            }

            message.Description = ex.Message;
            messages.Add(message);

            // The cap is checked after adding, so a response holds at most the configured count of
            // messages; with the default 7 that is the outer exception plus up to six inner ones.
            // A zero or negative setting still yields the outermost message.
            if (deep && messages.Count < ExceptionMessageListMaxCount)
            {
                BuildMessageList(ex.InnerException, messages, number, deep);
            }
        }

        /// <summary>
        /// Factory method for building a RatingResponse instance encapsulated within another type of response object
        /// </summary>
        public static T CreateFaultResponse<T>(Exception ex)
        {
            var type = typeof(T);
            // T needs a public parameterless constructor, or Activator throws before any fault is
            // built. The instance is created even when T is RatingResponse, where it is then
            // discarded.
            var instance = Activator.CreateInstance<T>();

            if (type == typeof(RatingResponse))
            {
                // callers gets at exactly the captured type, not null/hard fault
                return (T)(object)GetFaultResponse(ex);
            }

            // callers gets a type with member of type RatingResponse captured; set to failure
            PropertyInfo property = instance.GetType().GetProperty("RatingResponse");
            if (property != null)
            {
                property.SetValue(instance, GetFaultResponse(ex), null);
            }

            return instance;
        }

        /// <summary>
        /// Determine if exception should be logged.
        /// </summary>
        private static bool IsLoggable(Exception ex)
        {
            // always log WeltaZo data access exceptions 
            if (ex is DataAccessException || ex is DataAccessException)
            {
                return true;
            }

            // do not log 'not supported' exceptions 
            if (ex is NotSupportedException)
            {
                return false;
            }

            // Unexpected, non-WeltaZo exceptions are logged. WeltaZo exceptions are treated as
            // expected and are not logged.
            return !(ex is WeltaZoException);
        }

        /// <summary>
        /// Gets the exception message list max count
        /// </summary>
        private static int ExceptionMessageListMaxCount
        {
            get
            {
                // The setting is read on every access, so a configuration change applies to the
                // next fault. A missing, empty or non-numeric value falls back to 7.
                string value = ConfigurationManager.AppSettings["ExceptionMessageListMaxCount"];

                int result;
                if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out result))
                {
                    return result;
                }

                return EXCEPTION_MESSAGE_LIST_MAX_COUNT;
            }
        }
    }
}
