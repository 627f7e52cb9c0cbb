// Stand-in for Unity IAP's store module interface (UnityEngine.Purchasing.Extension).
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
