namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    public partial class SequenceDataConfigurator
    {
    }
}
