/*
 * Static table of UI texts for six languages. setLanguage checks the requested name against
 * s_aLanguages and falls back to the first entry when there is no match. It stores the result in
 * CMain.s_szLang and runs one _setLangN method. That method overwrites every text field, so a
 * switch leaves no text from the previous language. The fields stay null until setLanguage has
 * been called once, so readers must wait for it.
 */
using UnityEngine;


public static class CLang
{
    public const string LANGUAGE_0 	= "english"; 
    public const string LANGUAGE_1 	= "italian"; 
    public const string LANGUAGE_2 	= "french"; 
    public const string LANGUAGE_3 	= "spanish"; 
    public const string LANGUAGE_4 	= "portuguese"; 
    public const string LANGUAGE_5 	= "german"; 

    /// <summary>
    /// Order matters: position i in this array corresponds to LANGUAGE_i and to _setLangi.
    /// </summary>
    public static string[] s_aLanguages = { LANGUAGE_0, LANGUAGE_1, LANGUAGE_2, LANGUAGE_3, LANGUAGE_4, LANGUAGE_5};

    /// <summary>
    /// Every one of these 18 fields is assigned by each _setLangN method.
    /// </summary>
    public static string TEXT_WARNING;
    public static string TEXT_MSG_EXIT_FROM_GAME;
    public static string TEXT_MSG_BACK_HOME;
    /// <summary>
    /// The FACEBOOK_* texts are share-message fragments. THINKYOU ends with a space and SCORE
    /// begins with one, so a number placed between them stays separated.
    /// </summary>
    public static string FACEBOOK_TEXT_MYHIGHSCORE;
    public static string FACEBOOK_TEXT_THINKYOU;
    public static string FACEBOOK_TEXT_SCORE;
    public static string FACEBOOK_TEXT_COMEPLAY;
    public static string TEXT_CONFIGMENU_LOGIN;
    public static string TEXT_CONFIGMENU_FACEBOOK;
    public static string TEXT_CONFIGMENU_REMOVE_ADS;
    public static string TEXT_CONFIGMENU_LOG_TO_ACHIEVE;
    public static string TEXT_CONFIGMENU_LOG_TO_LEADER;
    /// <summary>
    /// The *_CONNECTED texts are prefixes. Most end with a space so that an appended account name
    /// reads apart from them.
    /// </summary>
    public static string TEXT_CONFIGMENU_LOGIN_CONNECTED;
    public static string TEXT_CONFIGMENU_FACEBOOK_CONNECTED;
    public static string TEXT_CONFIGMENU_ADSFREE_PURCHASED;
    public static string TEXT_CONFIGMENU_ACHIEVEMENTS;
    public static string TEXT_CONFIGMENU_LEADERBOARD;
	/// <summary>
	/// The language's name written in that language itself.
	/// </summary>
	public static string TEXT_CUR_LANGUAGE;
	
	/// <summary>
	/// Matching is exact and case-sensitive. "french" selects _setLang2, while "French" or any
	/// unlisted name falls back to english. The last match in the loop wins, though the array holds
	/// no duplicates.
	/// </summary>
	public static void setLanguage(string szLang)
	{
		string szCurLang = s_aLanguages[0];	
		for (int i = 0; i < s_aLanguages.Length; i++)
		{		
			if (szLang == s_aLanguages[i])
			{
				szCurLang = szLang;
			}
		}
		
		// Every entry in s_aLanguages is already lower case, so this leaves the chosen value as it
		// is.
		szCurLang = szCurLang.ToLower();
		// Stored before the texts are filled, so CMain always holds the validated name rather than
		// the raw argument.
		CMain.s_szLang = szCurLang;
		switch(szCurLang)
		{
			case LANGUAGE_0:
				_setLang0();
				break;
			case LANGUAGE_1:
				_setLang1();
				break;
			case LANGUAGE_2:
				_setLang2();
				break;
			case LANGUAGE_3:
				_setLang3();
				break;
			case LANGUAGE_4:
				_setLang4();
				break;
			case LANGUAGE_5:
				_setLang5();
				break;
            // Reached only if a name passed validation but matched no case; it keeps the fields
            // filled with the English set.
            default:
                _setLang0();
                break;
		}
	}
	
	/// <summary>
	/// English texts, also used as the fallback for any unmatched language name.
	/// </summary>
	private static void _setLang0()
	{
		TEXT_WARNING = 						"WARNING";
		TEXT_MSG_EXIT_FROM_GAME = 			"DO YOU REALLY WANT TO LEAVE THE GAME?";
		TEXT_MSG_BACK_HOME = 				"BACK TO THE HOME PAGE?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"My High Score";
        FACEBOOK_TEXT_THINKYOU =			"Think you can beat my ";
        FACEBOOK_TEXT_SCORE =				" points?";
        FACEBOOK_TEXT_COMEPLAY =			"Come play this great game!";
        TEXT_CONFIGMENU_LOGIN =             "Connect with Google account";
        TEXT_CONFIGMENU_FACEBOOK =          "Connect with Facebook account";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Remove ADS";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Login to Google, to get new achievements";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Login to Google, to see leaderboard";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Connected with Google as ";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Connected with Facebook as ";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Ad Free Purchased";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Achievements";
        TEXT_CONFIGMENU_LEADERBOARD =       "Leaderboard";
		TEXT_CUR_LANGUAGE =					"English";
	}
	
	/// <summary>
	/// Italian texts, chosen by LANGUAGE_1; all 18 fields are overwritten, as in each setter.
	/// </summary>
	private static void _setLang1()
	{
		TEXT_WARNING = 						"ATTENZIONE";
		TEXT_MSG_EXIT_FROM_GAME = 			"SEI SICURO DI VOLER USCIRE DAL GIOCO?";
		TEXT_MSG_BACK_HOME = 				"RITORNARE ALLA HOME PAGE?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"Il mio punteggio";
        FACEBOOK_TEXT_THINKYOU =			"Pensi di poter battere i miei ";
        FACEBOOK_TEXT_SCORE =				" punti?";
        FACEBOOK_TEXT_COMEPLAY =			"Prova questo fantastico gioco!";
        TEXT_CONFIGMENU_LOGIN =             "Connettiti col tuo account Google";
        TEXT_CONFIGMENU_FACEBOOK =          "Connettiti col tuo account Facebook";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Elimina Banner Pubblicitari";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Loggati su Google, per ricevere nuovi achievement";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Loggati su Google, per visionare la classifica";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Connesso a Google come ";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Connesso a Facebook come ";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Versione Ad Free Acquistata";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Achievement";
        TEXT_CONFIGMENU_LEADERBOARD =       "Classifica";
		TEXT_CUR_LANGUAGE =					"Italiano";
	}
	
	/// <summary>
	/// French texts, chosen by LANGUAGE_2.
	/// </summary>
	private static void _setLang2()
	{
		TEXT_WARNING = 						"ATTENTION";
		TEXT_MSG_EXIT_FROM_GAME = 			"VOULEZ-VOUS LAISSER LE JEU?";
		TEXT_MSG_BACK_HOME = 				"RETOUR À LA PAGE D'ACCUEIL?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"Mon Meilleur Score";
        FACEBOOK_TEXT_THINKYOU =			"Pensez-vous pouvoir battre mon ";
        FACEBOOK_TEXT_SCORE =				" points?";
        FACEBOOK_TEXT_COMEPLAY =			"Venez jouer à ce grand jeu!";
        TEXT_CONFIGMENU_LOGIN =             "Connecter avec compte Google";
        TEXT_CONFIGMENU_FACEBOOK =          "Connecter avec ton compte Facebook";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Retirer ADS";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Connectez-vous à Google, pour obtenir nouveaux progrès";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Connectez-vous à Google, pour obtenir le classement";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Connecté avec Google comme ";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Connecté avec Facebook comme ";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Ad Free Acheté";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Progrès";
        TEXT_CONFIGMENU_LEADERBOARD =       "Classement";
		TEXT_CUR_LANGUAGE =					"Français";
	}
	
	/// <summary>
	/// Spanish texts, chosen by LANGUAGE_3.
	/// </summary>
	private static void _setLang3()
	{
		TEXT_WARNING = 						"ADVERTENCIA";
		TEXT_MSG_EXIT_FROM_GAME = 			"¿SEGURO QUE DEJA EL JUEGO?";
		TEXT_MSG_BACK_HOME = 				"VOLVER A LA PÁGINA DE INICIO?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"Mi puntaje más alto";
        FACEBOOK_TEXT_THINKYOU =			"Piensa que puede vencer a mi ";
        FACEBOOK_TEXT_SCORE =				" puntos?";
        FACEBOOK_TEXT_COMEPLAY =			"Ven a jugar este gran juego!";
        TEXT_CONFIGMENU_LOGIN =             "Conectar con la cuenta de Google";
        TEXT_CONFIGMENU_FACEBOOK =          "Conectar con la cuenta de Facebook";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Eliminar publicidad";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Inicia sesión para Google, para obtener nuevos logros";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Inicia sesión para Google, para obtener la clasificación";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Conectado con Google como ";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Conectado con Facebook como";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Ad Free Comprada";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Logros";
        TEXT_CONFIGMENU_LEADERBOARD =       "Clasificación";
		TEXT_CUR_LANGUAGE =					"Español";
	}
	
	/// <summary>
	/// Portuguese texts, chosen by LANGUAGE_4.
	/// </summary>
	private static void _setLang4()
	{
		TEXT_WARNING = 						"CUIDADO";
		TEXT_MSG_EXIT_FROM_GAME = 			"VOCÊ QUER SAIR DO JOGO?";
		TEXT_MSG_BACK_HOME = 				"VOLTAR AO PRINCIPAL?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"A minha melhor pontuacao";
        FACEBOOK_TEXT_THINKYOU =			"Acha que me consegue superar a minha ";
        FACEBOOK_TEXT_SCORE =				" pontuacao?";
        FACEBOOK_TEXT_COMEPLAY =			"Venha jogar este jogo fantastico!";
        TEXT_CONFIGMENU_LOGIN =             "Conecte-se com conta Google";
        TEXT_CONFIGMENU_FACEBOOK =          "Conecte-se com conta Facebook";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Eliminar ADS";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Login ao Google para alcancar novas conquistas";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Login ao Google, para ver classificacao";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Conectada com o Google como ";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Conectada com o Facebook como ";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Ad Free Comprado";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Conquistas";
        TEXT_CONFIGMENU_LEADERBOARD =       "Classificacao";
		TEXT_CUR_LANGUAGE =					"Português";
	}
	
	/// <summary>
	/// German texts, chosen by LANGUAGE_5.
	/// </summary>
	private static void _setLang5()
	{
		TEXT_WARNING = 						"ACHTUNG";
		TEXT_MSG_EXIT_FROM_GAME = 			"WOLLEN SIE DAS SPIEL VERLASSEN?";
		TEXT_MSG_BACK_HOME = 				"ZURÜCK ZUR STARTSEITE?";
        FACEBOOK_TEXT_MYHIGHSCORE =			"Mein High Score";
        FACEBOOK_TEXT_THINKYOU =			"Kannst du meine Punkte schlagen? ";
        FACEBOOK_TEXT_SCORE =				" Punkte?";
        FACEBOOK_TEXT_COMEPLAY =			"Komm dieses tolles Spiel zu machen!";
        TEXT_CONFIGMENU_LOGIN =             "Anmelden mit Google-Account";
        TEXT_CONFIGMENU_FACEBOOK =          "Anmelden mit Facebook -Account";
        TEXT_CONFIGMENU_REMOVE_ADS =        "Werbung entfernen";
        TEXT_CONFIGMENU_LOG_TO_ACHIEVE =    "Melde dich bei Google an, um neue Leistungen erhalten";
        TEXT_CONFIGMENU_LOG_TO_LEADER =     "Melde dich bei Google an, um zu Rangliste sehen";
        TEXT_CONFIGMENU_LOGIN_CONNECTED =   "Verbunden mit Google als";
        TEXT_CONFIGMENU_FACEBOOK_CONNECTED= "Verbunden mit Facebook als";
        TEXT_CONFIGMENU_ADSFREE_PURCHASED=  "Ad Free gekauft";
        TEXT_CONFIGMENU_ACHIEVEMENTS =      "Leistung";
        TEXT_CONFIGMENU_LEADERBOARD =       "Rangliste";
		TEXT_CUR_LANGUAGE =					"Deutsch";
	}
}
