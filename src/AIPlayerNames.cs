/// <summary>
/// Supplies names for computer-controlled players by picking one entry at random from a fixed
/// static array each time the property is read.
/// </summary>
public class AIPlayerNames
{
	/// <summary>
	/// Public and mutable, so any code can change the pool; an empty array would make the picker
	/// throw.
	/// </summary>
	public static string[] ListOfAIPlayerNames = {"Svetlana Vong","Gwenda Cesare","Lamonica Vierling","Mariella Cockrum","Katie Mckechnie","Alesha Michalski","Stasia Nobriga","Warren Paxton","Ping Foreman","Herschel Lusby","Long Carlisle","Dorris Perlmutter","Eloise Reyna","Madge Horace","Eldora Moreman","Sherwood Piel","Cory Jilek" ,"Lily Mcmunn","Clinton Strahl","Gidget Brazeau","Brent Tames","Dana Holloway","Jackson Dedmon","Cristine Andino","Chu Lainez","Gracia Mcclellan","Dimple Benny","Lilly Acheson","Phoebe Hedges","Hisako Petterson","Ellis Mallett","Deborah Lande","Alita Rosati","Carter Samples","Monserrate Stoval","Jeffry Zweifel","Jc Reider","Georgeanna Cepeda","Latia Forst","Elidia Bun","Rickey Yarman","Jeanette Sponsler","Darrell Edgley","Marylynn Hopes","Junko Capehart","Roxane Easton","Santa Abate","Jay Wisner","Makeda Tant","Carmelina Whorton","Valorie Riehle"};
	
	public static string getRandomAIName
	{
		get {
			// Unity's integer Random.Range excludes its upper bound, so the index runs from 0 to
			// Length minus 1; repeats between reads are possible.
			return ListOfAIPlayerNames[UnityEngine.Random.Range(0,ListOfAIPlayerNames.Length)];
		}
	}
	
}
