using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Integration.DataObjects.Management {
    /// <summary>
    /// Class that provides services for retrieving a management response.
    /// </summary>
    public sealed class ManagementResponseBuilder {
        /// <summary>
        /// Private ctor to prevent class creation.
        /// </summary>
        private ManagementResponseBuilder() {
        }

        /// <summary>
        /// Gets a <see cref="ManagementResponse"/> that indicates successful operation.
        /// </summary>
        /// <returns>The success <see cref="ManagementResponse"/>.</returns>
        public static ManagementResponse GetSuccess() {
            return new ManagementResponse {
                                              Result = true
                                          };
        }

        /// <summary>
        /// Gets a <see cref="ManagementResponse"/> indicating successful operation with instructoin text.
        /// </summary>
        /// <param name="description">The instruction description.</param>
        /// <returns>The success management response.</returns>
        public static ManagementResponse GetSuccess(string description) {
            ManagementResponse response = GetSuccess();
            Message message = GetInstructionMessage(description);
            response.Messages = new[] { message };

            return response;
        }
        
        /// <summary>
        /// Each item becomes an Instruction message through its ToString, in list order. A null
        /// item makes ToString throw, and an empty list gives an empty Messages array.
        /// </summary>
        public static ManagementResponse GetSuccess(IList descriptions) {
            ManagementResponse response = GetSuccess();
            List<Message> messages = new List<Message>(descriptions.Count);
            foreach (object description in descriptions) {
                messages.Add(GetInstructionMessage(description.ToString()));
            }
            response.Messages = messages.ToArray();

            return response;
        }

        /// <summary>
        /// Gets an instruction message for the specified parameter.
        /// </summary>
        /// <param name="description">The message exception to use for the build.</param>
        /// <returns>The instruction <see cref="Message"/>.</returns>
        public static Message GetInstructionMessage(string description) {
            return new Message {
                                   Number = 0,
                                   Type = MessageType.Instruction,
                                   Description = description
                               };
        }

        /// <summary>
        /// Gets a <see cref="ManagementResponse"/> that indicates a failed request.
        /// </summary>
        /// <param name="ex">The <see cref="System.Exception"/> that caused the this response to be issued.</param>
        /// <returns>The fault <see cref="ManagementResponse"/>.</returns>
        public static ManagementResponse GetFaultResponse(Exception ex) {
            if (IsLoggable(ex)) {
                SimpleLogging logger = new SimpleLogging();
                logger.Log(ex);
            }

            ManagementResponse response = new ManagementResponse {
                                                                  Result = false
                                                              };

            // -1 is the number used for every message in the chain whose exception type does not
            // supply its own number.
            int rootMessage = -1;
            List<Message> messages = new List<Message>();
            BuildMessageList(ex, messages, rootMessage, true);
            response.Messages = messages.ToArray();

            return response;
        }

        /// <summary>
        /// Recrusive function for building the message stack.
        /// </summary>
        /// <param name="ex">The <see cref="Exception"/> to start from.</param>
        /// <param name="messages">List to store messages.</param>
        /// <param name="number">The message number to use for the response.</param>
        /// <param name="deep">True to expand the full tree, false for single level.</param>
        public static void BuildMessageList(Exception ex, List<Message> messages, int number, bool deep) {
            if (ex != null) {
                int topMessageNumber = number;

                Message msg = new Message {
                                              Number = topMessageNumber,
                                              Type = MessageType.Fault
                                          };

                // The specific WeltaZo types are tested before the general WeltaZoException
                // branch so that each keeps its own message type. A type matching no branch stays
                // a Fault and keeps the passed number.
                if (ex is NotSupportedException) {
                    msg.Type = MessageType.Fault;
                    msg.Number = 950;

                } else if (ex is DataAccessException) {
                    DataAccessException dae = ex as DataAccessException;
                    msg.Type = MessageType.Fault;
                    msg.Number = dae.Number;

                } else if (ex is WeltaZoInstructionException) {
                    WeltaZoException dsie = ex as WeltaZoException;
                    msg.Type = MessageType.Instruction;
                    msg.Number = dsie.Number;

                } else if (ex is WeltaZoRuleException) {
                    WeltaZoException dsre = ex as WeltaZoException;
                    msg.Type = MessageType.Rule;
                    msg.Number = dsre.Number;

                } else if (ex is WeltaZoFaultException) {
                    WeltaZoException dsfe = ex as WeltaZoException;
                    msg.Type = MessageType.Fault;
                    msg.Number = dsfe.Number;

                } else if (ex is WeltaZoException) {
                    WeltaZoException pelreto = ex as WeltaZoException;
                    // A plain WeltaZoException with a positive number is a Fault; zero or a
                    // negative number makes it a Rule.
                    msg.Type = pelreto.Number > 0 ? MessageType.Fault : MessageType.Rule;
                    msg.Number = pelreto.Number;
                }

                msg.Description = ex.Message;

                messages.Add(msg);

                // The limit is checked after adding, so the top exception always appears. With the
                // default of 7, a chain of ten exceptions yields seven messages. Inner exceptions
                // reuse the same fallback number.
                if (deep && messages.Count < ExceptionMessageListMaxCount) {
                    BuildMessageList(ex.InnerException, messages, number, deep);
                }
            }
        }

        /// <summary>
        /// Builds a response object wherein the .ManagementResponse has been populated with the values in ex. 
        /// This is handy for the soap web services to quickly build a fault response.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static T CreateFaultResponse<T>(Exception ex) {
            // T needs a public parameterless constructor, or Activator throws before any fault is
            // built.
            T response = Activator.CreateInstance<T>();

            if (typeof(T) == typeof(ManagementResponse)) {
                return (T)(object)GetFaultResponse(ex);

            } else {
                // The target is found by the property name "ManagementResponse". A type without
                // that property comes back as a blank instance carrying no fault.
                PropertyInfo info = response.GetType().GetProperty("ManagementResponse");

                if (info != null) {
                    info.SetValue(response, GetFaultResponse(ex), null);
                }

                return response;
            }
        }

        /// <summary>
        /// Determines if an exception should be logged.
        /// </summary>
        /// <param name="ex">The exception to evaluate.</param>
        /// <returns>true if should be logged, otherwise false.</returns>
        private static bool IsLoggable(Exception ex) {
            // A DataAccessException is logged even when it is wrapped one level inside a WeltaZo
            // exception; deeper nesting is not checked. A null InnerException simply fails the
            // type test.
            if (ex is DataAccessException || ex.InnerException is DataAccessException) {
                return true;
            }

            if (ex is NotSupportedException) {
                return false;
            }

            if (ex is WeltaZoException) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the maximum number of exceptions to include in a message list.
        /// </summary>
        private static readonly int EXCEPTION_MESSAGE_LIST_MAX_COUNT = 7;
        private static int ExceptionMessageListMaxCount {
            get {
                // This is read from app settings on every access, including each recursion step. A
                // missing or non-integer value falls back to 7.
                string value = ConfigurationManager.AppSettings["ExceptionMessageListMaxCount"];
                int count;

                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out count)) {
                    return count;
                }

                return ManagementResponseBuilder.EXCEPTION_MESSAGE_LIST_MAX_COUNT;
            }
        }

    }
}
