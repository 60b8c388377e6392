/*
 * Holds the user-facing interface texts on one scene component reached through the static i
 * property. The texts are Russian defaults plus three string arrays filled in the Inspector.
 * allStrings flattens every text into a single array in a fixed order, and its setter writes such
 * an array back, so the whole set can be exported or replaced at once.
 */
using UnityEngine;

public class StringsForTranslate : MonoBehaviour 
{ 
	private static StringsForTranslate thisComponent;
	/// <summary>
	/// Finds the component in the scene on first use and caches it; the search repeats only while
	/// none is found or after the cached object is destroyed.
	/// </summary>
	public static StringsForTranslate i 
	{
		get 
		{ 
			if(thisComponent == null) 
			{
				thisComponent = FindObjectOfType<StringsForTranslate>();
			}
			return thisComponent; 
		} 
	}
	public string[] allStrings
	{
		get
		{
			// Always 39 entries: 0 buy, 1 convert, 2 nameDonateMoney, 3 youGet_Count_Energy, 4 to
			// 6 descriptionBlockContent, 7 youGet_Count_DonateMoney, 8 to 19 titleWindowMelraria,
			// 20 to 31 messageWindowMelraria, then price, lookBanner, play, login, send, min and
			// sec at 32 to 38. The arrays must hold at least 3, 12 and 12 items, or this throws.
			return new string[] {buy,convert,nameDonateMoney,youGet_Count_Energy,descriptionBlockContent[0],descriptionBlockContent[1],descriptionBlockContent[2],youGet_Count_DonateMoney,titleWindowMelraria[0],titleWindowMelraria[1],titleWindowMelraria[2],titleWindowMelraria[3],titleWindowMelraria[4],titleWindowMelraria[5],titleWindowMelraria[6],titleWindowMelraria[7],titleWindowMelraria[8],titleWindowMelraria[9],titleWindowMelraria[10],titleWindowMelraria[11],messageWindowMelraria[0],messageWindowMelraria[1],messageWindowMelraria[2],messageWindowMelraria[3],messageWindowMelraria[4],messageWindowMelraria[5],messageWindowMelraria[6],messageWindowMelraria[7],messageWindowMelraria[8],messageWindowMelraria[9],messageWindowMelraria[10],messageWindowMelraria[11],price,lookBanner,play,login,send,min,sec};
		}
		
		set
		{
			// Follows the getter's index order and needs at least 39 entries. It writes into the
			// existing arrays, which must already be long enough.
			buy									= value[0];
			convert								= value[1];
			nameDonateMoney						= value[2];
			youGet_Count_Energy					= value[3];
			descriptionBlockContent[0]			= value[4];
			descriptionBlockContent[1]			= value[5];
			descriptionBlockContent[2]			= value[6];
			youGet_Count_DonateMoney			= value[7];
			titleWindowMelraria[0] 				= value[8];
			titleWindowMelraria[1] 				= value[9];
			titleWindowMelraria[2] 				= value[10];
			titleWindowMelraria[3] 				= value[11];
			titleWindowMelraria[4] 				= value[12];
			titleWindowMelraria[5] 				= value[13];
			titleWindowMelraria[6] 				= value[14];
			titleWindowMelraria[7] 				= value[15];
			titleWindowMelraria[8] 				= value[16];
			titleWindowMelraria[9] 				= value[17];
			titleWindowMelraria[10] 			= value[18];
			titleWindowMelraria[11] 			= value[19];
			messageWindowMelraria[0] 			= value[20];
			messageWindowMelraria[1] 			= value[21];
			messageWindowMelraria[2] 			= value[22];
			messageWindowMelraria[3] 			= value[23];
			messageWindowMelraria[4] 			= value[24];
			messageWindowMelraria[5] 			= value[25];
			messageWindowMelraria[6] 			= value[26];
			messageWindowMelraria[7] 			= value[27];
			messageWindowMelraria[8] 			= value[28];
			messageWindowMelraria[9] 			= value[29];
			messageWindowMelraria[10]			= value[30];
			messageWindowMelraria[11]			= value[31];
			price								= value[32];
			lookBanner							= value[33];
			play								= value[34];
			login								= value[35];
			send								= value[36];
			min									= value[37];
			sec									= value[38];
		}
	}

	public string[] descriptionBlockContent;
	public string[] titleWindowMelraria;
	public string[] messageWindowMelraria;
	public string buy 						= "Купить";
	public string convert 					= "Конвертировать";
	public string nameDonateMoney 			= "Иммуниты";
	/// <summary>
	/// These texts carry a {0} placeholder for a formatting argument.
	/// </summary>
	public string youGet_Count_Energy 		= "Вы получили {0} единиц энергии";
	public string play 						= "Play";
	public string min 						= "m";
	public string sec 						= "s";	
	public string youGet_Count_DonateMoney 	= "Вы получили {0} Иммунитов"; 
	public string price						= "Стоимость {0}";
	public string lookBanner				= "Смотреть";
	public string login 					= "войти";
	public string send 						= "отправить";
}
