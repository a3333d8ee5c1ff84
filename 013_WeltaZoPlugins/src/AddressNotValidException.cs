/*
 * Specializes AddressValidationException by also recording the name of the validation service
 * involved. Every public constructor takes that name as its first argument.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
    [Serializable]
    public class AddressNotValidException : AddressValidationException
    {
		public AddressNotValidException(string AVService)
			: base()
        {
			this.AVService = AVService;
        }

		public AddressNotValidException(string AVService, string message)
            : base(message)
        {
			this.AVService = AVService;
        }

		public AddressNotValidException(string AVService, string message, Exception innerException)
            : base(message, innerException)
        {
			this.AVService = AVService;
        }

		protected AddressNotValidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Callers can only read this value. The public constructors assign it once.
		/// </summary>
		public string AVService
		{
			get;
			private set;
		}
    }
}
