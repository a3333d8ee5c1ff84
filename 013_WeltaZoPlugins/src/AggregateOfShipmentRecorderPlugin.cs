/*
 * Fans each shipment-recorder event out to every plugin in a supplied sequence, so a group of
 * recorders can be used as one recorder. Each of the seven event methods checks HasAvailable and
 * then calls the same method on each inner plugin in enumeration order, passing the same dsBase
 * object to all of them. If one plugin throws, the loop stops and later plugins in the sequence do
 * not get that event.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;
using System;

namespace WeltaZo.Plugins {
    public class AggregateOfShipmentRecorderPlugin : IShipmentRecorderPlugin {
        /// <summary>
        /// Only the reference is stored, so the sequence is enumerated again on every event call.
        /// </summary>
        protected IEnumerable<IShipmentRecorderPlugin> available;
        
        protected readonly bool hasAvailableField;
        
        public AggregateOfShipmentRecorderPlugin(IEnumerable<IShipmentRecorderPlugin> available) {
            this.available = available;
            // Count() enumerates the sequence once, at construction. A null or empty sequence
            // makes every event method do nothing, and items added to the sequence later do not
            // change this flag.
            hasAvailableField = (null != available && available.Count() > 0);            
        }

        public void PreShip(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.PreShip(dsBase);
                }
            }
        }

        public void ShipPackage(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.ShipPackage(dsBase);
                }
            }
        }

        public void ShipShipment(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.ShipShipment(dsBase);
                }
            }
        }

        public void HoldShipment(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.HoldShipment(dsBase);
                }
            }
        }

        public void ReleaseShipment(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.ReleaseShipment(dsBase);
                }
            }
        }

        public void VoidShipment(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.VoidShipment(dsBase);
                }
            }
        }

        public void VoidPackage(dsBaseClass.dsBaseClass dsBase) {
            if(HasAvailable) {
                foreach(IShipmentRecorderPlugin p in available) {
                    p.VoidPackage(dsBase);
                }
            }
        }

        /// <summary>
        /// This is virtual, so a subclass can decide availability in a different way from the flag
        /// set in the constructor.
        /// </summary>
        protected virtual bool HasAvailable {
            get {
                return hasAvailableField;
            }
        }
    }
}
