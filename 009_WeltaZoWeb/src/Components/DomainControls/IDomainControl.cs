namespace WeltaZo.Web.Components.DomainControls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// Provides the ability for domain control creation, editing, and validation.
    /// Provides a common interface structure for all derivative controls.
    /// </summary>
    public interface IDomainControl
    {
        /// <summary>
        /// Returns the primary control of the derived control. Simplifies making modifications.
        /// </summary>
        WebControl GetControl();

        /// <summary>
        /// Returns the optional secondary control to add a second functionality if needed.
        /// </summary>
        WebControl SecondaryControl();

        /// <summary>
        /// Checks if a validation method produces an accepted result for the control.
        /// Returns true (accepted) or false (rejected result) with a rejected message if rejected.
        /// </summary>
        /// <param name="message">The rejected result message.</param>
        /// <returns>True (accepted) false (rejected).</returns>
        bool IsValid(out string message);

        /// <summary>
        /// Unlocks the READONLY on a control. Allows user input.
        /// </summary>
        void Unlock();
    }
}
