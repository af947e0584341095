namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Provider choices using a simple list
    /// </summary>
    public class SimpleChoiceProvider : ChoiceProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleChoiceProvider"/> class.
        /// </summary>
        public SimpleChoiceProvider()
        {
            Type = "brimerel.uxlib.choiceProviders.SimpleChoiceProvider";
            // New items stay disallowed unless a caller sets CanAddItem afterwards.
            CanAddItem = false;
            // Names the members read from each choice for display and value.
            DisplayMemberName = "display";
            ValueMemberName = "value";
        }
    }
}
