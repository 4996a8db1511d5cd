/*
 * Declares one asynchronous payment operation driven by a TransactionInfo.
 */
using System.Threading.Tasks;

namespace ObdeTec.UserApp.Core.Payment
{
    public interface IPayment
    {
        Task PayAsync(TransactionInfo payInfo);
    }
}
