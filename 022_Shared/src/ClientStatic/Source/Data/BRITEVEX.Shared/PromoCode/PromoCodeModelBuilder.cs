/*
 * Turns server promo code items into PromoCodeModel objects and drops any item that cannot be
 * converted. The batch method goes through the single-item overload, which parses the item's state
 * string case-insensitively. That overload passes the state to a second overload, which builds the
 * title and the expiry time. In either overload a null reference or an argument error is logged
 * and yields PromoCodeModel.Empty, which the batch then leaves out. The user name given to the
 * constructor fills in titles.
 */
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;
using BRITEVEX.TextResources;
using System;
using System.Collections.Generic;
using XLog;

namespace BRITEVEX.Shared.PromoCode
{
    public class PromoCodeModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PromoCodeModelBuilder");
        private readonly string _userName;

        public PromoCodeModelBuilder(string userName)
        {
            _userName = userName;
        }

        public PromoCodeModel[] GetPromoCodeModels(PromoCodeResponse response)
        {
            List<PromoCodeModel> promoCodeList = new List<PromoCodeModel>();
            // A null response or a null item array gives an empty array instead of throwing.
            if (response?.promocodesInfo != null)
            {
                foreach (PromoCodeItem codeItem in response.promocodesInfo)
                {
                    PromoCodeModel model = GetPromoCodeModel(codeItem);
                    // Failed conversions come back as the shared Empty model, so comparing against
                    // it removes them.
                    if (model != PromoCodeModel.Empty)
                    {
                        promoCodeList.Add(model);
                    }
                }
            }

            return promoCodeList.ToArray();
        }

        public PromoCodeModel GetPromoCodeModel(PromoCodeItem promoCode)
        {
            try
            {
                // Enum.Parse throws an ArgumentException for an unknown or empty state and an
                // ArgumentNullException, which is a subclass, for a null one, so all of these
                // reach the catch. A null item throws NullReferenceException here. Because of
                // ignoreCase, a state of "active" parses the same as "Active".
                return GetPromoCodeModel(promoCode, (PromoCodeState)Enum.Parse(typeof(PromoCodeState), promoCode.state, true));
            }
            catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentException)
            {
                Log.Error("Promo code model can't be created!", ex);

                return PromoCodeModel.Empty;
            }
        }

        public PromoCodeModel GetPromoCodeModel(PromoCodeItem promoCode, PromoCodeState state)
        {
            try
            {
                // A null promocode object inside the item throws NullReferenceException, which the
                // catch below turns into Empty.
                return new PromoCodeModel(promoCode.promocode, GetTitle(promoCode.promocode.title), GetExpireDate(promoCode.promocode.countdownMs),
                    state);
            }
            catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentException)
            {
                Log.Error("Promo code model can't be created!", ex);

                return PromoCodeModel.Empty;
            }
        }

        private DateTime? GetExpireDate(double? countdownMs)
        {
            if (!countdownMs.HasValue)
            {
                return null;
            }

            // The expiry is counted from the moment the model is built, in UTC: a countdown of
            // 60000 gives a time one minute after this call.
            return DateTime.UtcNow.AddMilliseconds(countdownMs.Value);
        }

        private string GetTitle(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                // A server title can contain the {name} placeholder: with the user name Player1,
                // "Hi {name}" becomes "Hi Player1".
                return title.Replace("{name}", _userName);
            }

            // When there is no server title, one of two resource greetings is chosen by whether a
            // user name is known.
            if (string.IsNullOrEmpty(_userName))
            {
                return string.Format(AppResources.PromoCode_WithoutNameGreeting, _userName);
            }

            return string.Format(AppResources.PromoCode_WithNameGreeting, _userName);
        }
    }
}
