/*
 * StoreType numbers the stores explicitly from 0 to 14, and IResult exposes a response code, a
 * message, a success flag and a JSON string.
 */
using System;

namespace DraveLio.IAP
{
	public enum StoreType{
		Dummy = 0,
		GooglePlay = 1,
		NMPay = 2,
		TStore = 3,
		Olleh = 4,
		Uplus = 5,
		NStore = 6,
		Cayenne = 7,
		TDP = 8,
		FET = 9,
		MOLWallet = 10,
		MarbleStore = 11,
		OneTwoCall = 12,
		TrueMoney = 13,
		KakaoMarket = 14
	};  

	internal  interface IResult
	{
		int getResponse();
		
		String getMessage();
		
		bool isSuccess();

		String toJSONString();
	}
}
