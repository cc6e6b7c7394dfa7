// Stand-in for the store's in-app billing. A purchase answers unpaid: only a test's own call to
// AnswerPaidForTest makes it answer paid. hasMultiplayer is the store's record of whether the
// multiplayer product was paid for.
public class InAppBilling
{
	static bool answerPaid;

	public bool hasMultiplayer;

	/// <summary>
	/// Only a test calls this.
	/// </summary>
	public static void AnswerPaidForTest(bool paid)
	{
		answerPaid = paid;
	}

	public bool BuyMultiplayer()
	{
		if (answerPaid)
			hasMultiplayer = true;
		return answerPaid;
	}
}
