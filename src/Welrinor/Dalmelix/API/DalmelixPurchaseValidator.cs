using System;

namespace Welrinor.Dalmelix.API
{
	/// <summary>
	/// Has the cloud check a store's receipt of a purchase.
	/// </summary>
	public class DalmelixPurchaseValidator : WelrinorSingleton<DalmelixPurchaseValidator>
	{
		public enum STORE
		{
			APPLE
		}

		/// <summary>
		/// The cloud's answer: the receipt is valid, or why not (the error the call ended with).
		/// </summary>
		public class DalmelixValidationResult
		{
			public bool IsSuccess;
			public string ErrorMessage;
		}

		public void Initialize()
		{
		}

		/// <summary>
		/// Posts the request's JSON to the store's validation in the cloud; the callback gets the answer.
		/// </summary>
		public void ValidatePurchase(STORE store, string json, Action<DalmelixValidationResult> callback)
		{
			StartCoroutine(WelrinorSingleton<DalmelixAPI>.Instance.CallLambda("validate/" + store.ToString().ToLower(), json, (ok, body) =>
			{
				callback(new DalmelixValidationResult { IsSuccess = ok, ErrorMessage = ok ? string.Empty : body });
			}));
		}
	}
}
