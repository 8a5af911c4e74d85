/*
 * Requests exchange rates only for payment amounts that the club model has no rate for yet, then
 * stores the response in the model. If every amount is already known, no request is made.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Service;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    public class UpdateSlotoClubExchangeRateDataCommand
    {
        private readonly GameSession _gameSession;
        private readonly ISlotoClubDataService _slotoClubDataService;

        public UpdateSlotoClubExchangeRateDataCommand(GameSession gameSession, ISlotoClubDataService slotoClubDataService)
        {
            _gameSession = gameSession;
            _slotoClubDataService = slotoClubDataService;
        }

        public async Task Execute(params double[] payments)
        {
            var paymentsForRequesting = GetPaymentValueForUpdating(payments);
            // An empty or fully known payment list returns without a service call.
            if (paymentsForRequesting.Length == 0)
            {
                return;
            }
            var slotoClubModelRepository = _gameSession.SlotoClubModelRepository;
            SlotoClubExchangeRateDto data = await _slotoClubDataService.GetSlotoClubExchangeRateData(paymentsForRequesting);

            // The service response is passed on without a null check.
            slotoClubModelRepository.UpdateData(data);
        }

        private double[] GetPaymentValueForUpdating(double[] payments)
        {
            var paymentsTmp = new List<double>();
            var ratesRepository = _gameSession.SlotoClubModelRepository.ManiaPointExchangeRate;
            foreach (var payment in payments)
            {
                // Rate keys are compared as invariant-culture strings, so 4.99 is looked up as
                // "4.99" in any locale. Duplicate missing amounts are all kept and sent.
                if (!ratesRepository.ContainsKey(payment.ToString(CultureInfo.InvariantCulture)))
                {
                    paymentsTmp.Add(payment);
                }
            }
            return paymentsTmp.ToArray();
        }
    }
}
