/*
 * A card with id, title, subtitle and bio; the constructor always starts it as CardState.UnPlayed.
 */
namespace TimesUp
{
	public class TUpCard
	{
		public string id;
		public string title;
		public string subTitle;
		public string bio;

		public CardState state;
		
		public TUpCard(string p_id, string p_Title, string p_SubTitle, string p_Bio)
		{
			id = p_id;
			title = p_Title;
			subTitle = p_SubTitle;
			bio = p_Bio;
			state = CardState.UnPlayed;
		}
	}

}
