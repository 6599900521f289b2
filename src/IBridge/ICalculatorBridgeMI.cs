namespace Bralerio.AppServices.IBridge.VMGold.MF
{
    /// <summary>
    /// Marks the bridge that implements it; callers use the bridge class itself.
    /// </summary>
    public interface ICalculatorBridgeMI
    {
    }
}
