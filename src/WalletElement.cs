using UnityEngine;

/// <summary>
/// Thin bridge to a Java wallet object. Each method forwards by name, so the strings must match
/// methods on that Java class. It works only where AndroidJavaObject does, which is on Android.
/// </summary>
public class WalletElement : MonoBehaviour {

	AndroidJavaObject aObj;	
	private string walletElement;	
    public WalletElement (string walletElement)
	{
		// Every other method calls through aObj, so this constructor must have run first.
		aObj = new AndroidJavaObject("com.vmax.unity.plugin.android.WalletElementPlugin",walletElement);
		this.walletElement = walletElement;
	}
	
	/// <summary>
	/// Sets the wallet listener.
	/// </summary>
	public void setWalletListener()
	{
		aObj.Call("setWalletListener");
	}

	/// <summary>
	/// Sets the name of the callback handler.
	/// <remarks>
	/// Needed for calling callback handlers in Unity Scripts. You need to create a script that includes the callback interface related to current Wallet.
	/// <example>
	/// OnTotalVCFetchFailed(String reason)
	/// </example>
	/// The above mentioned callback handler would be invoked when total amount of virtual currency fetching fails.
	/// </remarks>
	/// </summary>
	/// <param name="callbackHandlerName">Name of your callback handler C#.</param>
	public void setCallbackHandlerName(string callbackHandlerName)
	{
		// Results such as the total come back through this named handler and not as return values.
		aObj.Call("setCallbackHandlerName",callbackHandlerName);
	}

	/// <summary>
	/// Gets total virtual currency which user has collected by playing on different VMAX games and is stored in current Wallet.
	/// </summary>
	public void getTotalVirtualCurrency()
	{
		// Returns nothing. The total reaches the game only through the callback handler.
		aObj.Call("getTotalVirtualCurrency");
	}

	/// <summary>
	/// Awards the virtual currency to user.
	/// </summary>
	/// <param name="currency">enter the currency to award.</param>
	public void awardVirtualCurrency(string currency)
	{
		// The amount is passed on unchanged as a string.
		aObj.Call("awardVirtualCurrency",currency);
	}

	/// <summary>
	/// Spends the virtual currency from user's wallet (for in-app purchases).
	/// </summary>
	/// <param name="currency">enter the virtual currency to spend.</param>
	public void spendVirtualCurrency(string currency)
	{
		aObj.Call("spendVirtualCurrency",currency);
	}

	/// <summary>
	/// Sets wallet's currency icon with the icon you provide, so that the default currency icon changes.
	/// </summary>
	/// <param name="drawableIconName">Drawable resource that you want to set Wallet currency icon with.</param>
	public void setCurrencyIcon(string drawableIconName)
	{
		aObj.Call("setCurrencyIcon",drawableIconName);
	}
	
}
