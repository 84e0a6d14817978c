/*
 * Internal product contract with a getter and a matching setter for each field. Every field is a
 * String except the rewards, which are a List of IAPSku.Reward, so even the amount is held as
 * text.
 */
using System;
using System.Collections.Generic;

namespace DraveLio.IAP
{
	internal interface ISku
	{
		String getProductId();
		String getItemId();
		String getMarketId();
		String getAmount();
		String getCurrencyCd();
		String getCurrencySymbol();
		String getDispAmount();
		String getDispName();
		String getDispNote();
		String getDsntRate();
		String getImgUrl();
		
		List<IAPSku.Reward> getRewards();

		void setProductId(String productId);
		void setItemId(String itemId);
		void setMarketId(String marketId);
		void setAmount(String amount);
		void setCurrencyCd(String currencyCd);
		void setCurrencySymbol(String currencySymbol);
		void setDispAmount(String dispAmount);
		void setDispName(String dispName);
		void setDispNote(String dispNote);
		void setDsntRate(String dsntRate);
		void setImgUrl(String getImgUrl);

		void setRewards(List<IAPSku.Reward> rewards);
	}
}
