/*
 * Authenticated piggy bank request with no fields of its own.
 */
namespace BRITEVEX.Shared.API.Model.PiggyBank
{
    public class PiggyBankRequest : AuthenticatedRequestBase
    {
    }
}
