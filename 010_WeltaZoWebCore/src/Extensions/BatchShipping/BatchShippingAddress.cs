/*
 * Serializable holder of three strings: a single Position, or a Start/End pair. Each constructor
 * fills only its own properties, and any property it does not set stays null.
 */
using System;
namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    /// <summary>
    /// Description for BatchShippingAddress.
    /// </summary>
    [Serializable]
    public class BatchShippingAddress
    {

        #region Public Properites

        public BatchShippingAddress()
		{
        }

        public BatchShippingAddress(string position)
        {
            this.Position = position;
        }

        public BatchShippingAddress(string start, string end)
        {
            this.Start = start;
            this.End = end;
        }

        public string Position { get; set; }

        public string Start { get; set; }

        public string End { get; set; }
        #endregion

    }
}
