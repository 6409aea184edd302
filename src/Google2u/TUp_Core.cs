/*
 * Holds the game's interface texts in a single table built on first use and answers lookups by
 * enum id or by the id's string. The private constructor adds twenty rows, each an id followed by
 * eleven translations. rowNames and rowIds list the same twenty ids in the same order, so an id's
 * position is also its index in Rows. GetGenRow turns a string into that position with
 * Array.IndexOf and passes it to GetRow, which checks the range. Unknown ids give null from either
 * method.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// The interface texts of the game, one row per text id and one column per edition (FR, GR,
	/// PL, IT, NL, ES, ES-ca, CA, GB, CZ, DE). Texts with a {0} are formatted by their caller with
	/// a round number, a team number or a count of words found.
	/// </summary>
	public sealed class TUp_Core : IGoogle2uDB
	{
		/// <summary>
		/// One enum value per rowNames entry, in the same order, so (int)id is the index in both
		/// rowNames and Rows.
		/// </summary>
		public enum rowIds
		{
			/// <summary>
			/// TXT_Round is 0 and the last id is 19. Adding a text means adding an enum value, a
			/// rowNames entry and a constructor row, all at the same position.
			/// </summary>
			TXT_Round,
			TXT_TeamStartBTN,
			TXT_TeamNextBTN,
			TXT_RoundQuickRules1,
			TXT_RoundQuickRules2,
			TXT_RoundQuickRules3,
			TXT_RoundRules1,
			TXT_RoundRules2,
			TXT_RoundRules3,
			TXT_EndOfRound,
			TXT_EndOfGame,
			TXT_DrawGame,
			TXT_Congrats,
			TXT_Team,
			TXT_RoundStatsWordsFound,
			/// <summary>
			/// TXT_Buy is index 15, so Rows[15] holds its row.
			/// </summary>
			TXT_Buy,
			TXT_FacebookTitle,
			TXT_FacebookDescription,
			URL_FacebookShareLink,
			URL_FacebookShareImage
		}

		/// <summary>
		/// Text ids in the same order as the rows added in the constructor.
		/// </summary>
		public string[] rowNames = new string[] { "TXT_Round", "TXT_TeamStartBTN", "TXT_TeamNextBTN", "TXT_RoundQuickRules1", "TXT_RoundQuickRules2", "TXT_RoundQuickRules3", "TXT_RoundRules1", "TXT_RoundRules2", "TXT_RoundRules3", "TXT_EndOfRound", "TXT_EndOfGame", "TXT_DrawGame", "TXT_Congrats", "TXT_Team", "TXT_RoundStatsWordsFound", "TXT_Buy", "TXT_FacebookTitle", "TXT_FacebookDescription", "URL_FacebookShareLink", "URL_FacebookShareImage" };
		/// <summary>
		/// Filled only by the constructor, one entry per key in rowNames.
		/// </summary>
		public List<TUp_CoreRow> Rows = new List<TUp_CoreRow>();

		/// <summary>
		/// Null until Instance is first read, and set once from then on.
		/// </summary>
		private static TUp_Core m_instance;
		/// <summary>
		/// The single table, built on first access (no lock).
		/// </summary>
		public static TUp_Core Instance { get { if(m_instance == null) { m_instance = new TUp_Core(); } return m_instance; } }

		/// <summary>
		/// The row of this text, or null when the id is outside Rows.
		/// </summary>
		public TUp_CoreRow GetRow(rowIds p_rowID)
		{
			int l_index = (int)p_rowID;
			// Any int can be cast to rowIds, so this check catches values outside 0 to 19. It also
			// catches a Rows list shorter than the enum.
			if(l_index < 0 || l_index >= Rows.Count)
			{
				return null;
			}
			return Rows[l_index];
		}

		/// <summary>
		/// The row named p_rowString in rowNames (exact, case-sensitive), or null when unknown.
		/// </summary>
		public IGoogle2uRow GetGenRow(string p_rowString)
		{
			// Array.IndexOf compares with string equality, so "TXT_team" or an id with spaces
			// around it gives -1. A null id also gives -1, since no entry is null.
			int l_index = Array.IndexOf(rowNames, p_rowString);
			if(l_index < 0)
			{
				return null;
			}
			// The index found is cast back to the enum. For example, "TXT_Team" is found at index
			// 13, and GetRow returns Rows[13].
			return GetRow((rowIds)l_index);
		}

		/// <summary>
		/// Private, so the only instance is Instance. Each row passes the text id and then the
		/// eleven editions in the column order above; URLs must stay absolute.
		/// </summary>
		private TUp_Core()
		{
			// Rows must be added in rowNames order. Moving one line here would make every id after
			// it return another text. The {0} is kept in six rows: Round, TeamStartBTN,
			// TeamNextBTN, Congrats, Team and RoundStatsWordsFound.
			Rows.Add(new TUp_CoreRow("TXT_Round","Manche {0}","Γύρος {0}","Runda {0}","Round {0}","Ronde {0}","Ronda {0}","Ronda {0}","Manche {0}","Round {0}","Kolo {0}","Runde {0}"));
			Rows.Add(new TUp_CoreRow("TXT_TeamStartBTN","Équipe {0}, à vous !","Ομάδα {0}, ξεκινήστε!","Drużyna {0}, start!","Squadra {0}, via!","Team {0}, start!","¡Equipo {0}, empezad!","Equip {0}, comenceu!","Équipe {0}, à vous !","Team {0}, start!","Tým {0}, začněte!","Team {0}, los!"));
			Rows.Add(new TUp_CoreRow("TXT_TeamNextBTN","Au tour de l'équipe {0}","Σειρά της ομάδας {0}","Kolej drużyny {0}","Tocca alla squadra {0}","Team {0} is aan de beurt","Turno del equipo {0}","Torn de l'equip {0}","Au tour de l'équipe {0}","Team {0}'s turn","Na řadě je tým {0}","Team {0} ist dran"));
			Rows.Add(new TUp_CoreRow("TXT_RoundQuickRules1","Décrivez librement","Περιγράψτε ελεύθερα","Opisuj swobodnie","Descrivi liberamente","Beschrijf vrij","Describe libremente","Descriu lliurement","Décrivez librement","Describe freely","Popisujte volně","Frei beschreiben"));
			Rows.Add(new TUp_CoreRow("TXT_RoundQuickRules2","Un seul mot","Μόνο μία λέξη","Tylko jedno słowo","Una sola parola","Eén woord","Una sola palabra","Una sola paraula","Un seul mot","One word only","Jen jedno slovo","Nur ein Wort"));
			Rows.Add(new TUp_CoreRow("TXT_RoundQuickRules3","Mimez","Μόνο παντομίμα","Tylko pantomima","Solo mimo","Alleen uitbeelden","Solo mímica","Només mímica","Mimez","Mime only","Jen pantomima","Nur Pantomime"));
			// The FR and CA columns hold the same French text, here and in every other row.
			Rows.Add(new TUp_CoreRow("TXT_RoundRules1","Faites deviner un maximum de cartes à votre équipe avant la fin du temps. Dites ce que vous voulez, sauf le mot lui-même. En mode Party, une erreur coûte 5 secondes.","Βοηθήστε την ομάδα σας να μαντέψει όσο περισσότερες κάρτες γίνεται πριν τελειώσει ο χρόνος. Πείτε ό,τι θέλετε εκτός από την ίδια τη λέξη. Στη λειτουργία Party, κάθε λάθος κοστίζει 5 δευτερόλεπτα.","Spraw, by twoja drużyna odgadła jak najwięcej kart przed końcem czasu. Mów, co chcesz, oprócz samego słowa. W trybie Party błąd kosztuje 5 sekund.","Fai indovinare alla tua squadra più carte possibile prima che scada il tempo. Puoi dire tutto tranne la parola stessa. In modalità Party un errore costa 5 secondi.","Laat je team zoveel mogelijk kaarten raden voordat de tijd om is. Zeg wat je wilt, behalve het woord zelf. In de Party-modus kost een fout 5 seconden.","Haz que tu equipo adivine el máximo de cartas antes de que se acabe el tiempo. Di lo que quieras, salvo la propia palabra. En el modo Party, un error cuesta 5 segundos.","Fes que el teu equip endevini el màxim de cartes abans que s'acabi el temps. Digues el que vulguis, excepte la paraula mateixa. En el mode Party, un error costa 5 segons.","Faites deviner un maximum de cartes à votre équipe avant la fin du temps. Dites ce que vous voulez, sauf le mot lui-même. En mode Party, une erreur coûte 5 secondes.","Make your team guess as many cards as you can before the time runs out. Say anything except the word itself. In Party mode, a mistake costs 5 seconds.","Ať váš tým uhodne co nejvíc karet, než vyprší čas. Říkejte cokoli kromě samotného slova. V režimu Party stojí chyba 5 sekund.","Lass dein Team so viele Karten wie möglich erraten, bevor die Zeit abläuft. Sag alles außer dem Wort selbst. Im Party-Modus kostet ein Fehler 5 Sekunden."));
			Rows.Add(new TUp_CoreRow("TXT_RoundRules2","Les mêmes cartes reviennent. Un seul mot par carte. Vous pouvez passer une carte.","Οι ίδιες κάρτες ξανά. Μόνο μία λέξη για κάθε κάρτα. Μπορείτε να πείτε πάσο.","Te same karty jeszcze raz. Tylko jedno słowo na kartę. Możesz pominąć kartę.","Di nuovo le stesse carte. Una sola parola per carta. Puoi passare una carta.","Opnieuw dezelfde kaarten. Slechts één woord per kaart. Je mag een kaart overslaan.","Otra vez las mismas cartas. Una sola palabra por carta. Puedes pasar una carta.","Altre cop les mateixes cartes. Una sola paraula per carta. Pots passar una carta.","Les mêmes cartes reviennent. Un seul mot par carte. Vous pouvez passer une carte.","The same cards again. One word only per card. You may pass a card.","Znovu stejné karty. Jen jedno slovo na kartu. Kartu můžete přeskočit.","Wieder dieselben Karten. Nur ein Wort pro Karte. Du darfst eine Karte überspringen."));
			Rows.Add(new TUp_CoreRow("TXT_RoundRules3","Les mêmes cartes reviennent. Ni mots ni sons : uniquement des mimes. Vous pouvez passer une carte.","Οι ίδιες κάρτες ξανά. Χωρίς λέξεις και ήχους: μόνο παντομίμα. Μπορείτε να πείτε πάσο.","Te same karty jeszcze raz. Bez słów i dźwięków: tylko pantomima. Możesz pominąć kartę.","Di nuovo le stesse carte. Niente parole né suoni: solo mimo. Puoi passare una carta.","Opnieuw dezelfde kaarten. Geen woorden, geen geluiden: alleen uitbeelden. Je mag een kaart overslaan.","Otra vez las mismas cartas. Sin palabras ni sonidos: solo mímica. Puedes pasar una carta.","Altre cop les mateixes cartes. Sense paraules ni sons: només mímica. Pots passar una carta.","Les mêmes cartes reviennent. Ni mots ni sons : uniquement des mimes. Vous pouvez passer une carte.","The same cards again. No words, no sounds: mime only. You may pass a card.","Znovu stejné karty. Žádná slova ani zvuky: jen pantomima. Kartu můžete přeskočit.","Wieder dieselben Karten. Keine Wörter, keine Geräusche: nur Pantomime. Du darfst eine Karte überspringen."));
			Rows.Add(new TUp_CoreRow("TXT_EndOfRound","Fin de la manche","Τέλος γύρου","Koniec rundy","Fine del round","Einde van de ronde","Fin de la ronda","Fi de la ronda","Fin de la manche","End of round","Konec kola","Ende der Runde"));
			Rows.Add(new TUp_CoreRow("TXT_EndOfGame","Fin de la partie","Τέλος παιχνιδιού","Koniec gry","Fine della partita","Einde van het spel","Fin de la partida","Fi de la partida","Fin de la partie","End of game","Konec hry","Spielende"));
			// This row and the others without {0} are used as they stand, with no formatting by
			// the caller.
			Rows.Add(new TUp_CoreRow("TXT_DrawGame","Égalité !","Ισοπαλία!","Remis!","Pareggio!","Gelijkspel!","¡Empate!","Empat!","Égalité !","It's a draw!","Remíza!","Unentschieden!"));
			Rows.Add(new TUp_CoreRow("TXT_Congrats","Bravo à l'équipe {0} !","Συγχαρητήρια στην ομάδα {0}!","Gratulacje dla drużyny {0}!","Complimenti alla squadra {0}!","Gefeliciteerd, team {0}!","¡Enhorabuena, equipo {0}!","Felicitats, equip {0}!","Bravo à l'équipe {0} !","Well done, team {0}!","Gratulujeme týmu {0}!","Glückwunsch, Team {0}!"));
			Rows.Add(new TUp_CoreRow("TXT_Team","Équipe {0}","Ομάδα {0}","Drużyna {0}","Squadra {0}","Team {0}","Equipo {0}","Equip {0}","Équipe {0}","Team {0}","Tým {0}","Team {0}"));
			Rows.Add(new TUp_CoreRow("TXT_RoundStatsWordsFound","Mots trouvés : {0}","Λέξεις που βρέθηκαν: {0}","Odgadnięte słowa: {0}","Parole indovinate: {0}","Geraden woorden: {0}","Palabras acertadas: {0}","Paraules encertades: {0}","Mots trouvés : {0}","Words found: {0}","Uhodnutá slova: {0}","Erratene Wörter: {0}"));
			Rows.Add(new TUp_CoreRow("TXT_Buy","Acheter","Αγορά","Kup","Acquista","Kopen","Comprar","Comprar","Acheter","Buy","Koupit","Kaufen"));
			Rows.Add(new TUp_CoreRow("TXT_FacebookTitle","Une partie délirante !","Ένα τρελό παιχνίδι!","Szalona rozgrywka!","Una partita pazzesca!","Een te gek potje!","¡Una partida de locos!","Una partida boja!","Une partie délirante !","What a game!","Šílená hra!","Eine verrückte Runde!"));
			Rows.Add(new TUp_CoreRow("TXT_FacebookDescription","Nous avons gagné la partie :)","Κερδίσαμε το παιχνίδι :)","Wygraliśmy grę :)","Abbiamo vinto la partita :)","Wij hebben het spel gewonnen :)","¡Hemos ganado la partida! :)","Hem guanyat la partida :)","Nous avons gagné la partie :)","We won the game :)","Vyhráli jsme hru :)","Wir haben das Spiel gewonnen :)"));
			// The two link rows hold the same absolute address in all eleven columns, so the share
			// link and the share image do not change with the edition.
			Rows.Add(new TUp_CoreRow("URL_FacebookShareLink","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/","http://www.guessing-game.example/"));
			Rows.Add(new TUp_CoreRow("URL_FacebookShareImage","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png","http://www.guessing-game.example/images/share.png"));
		}
	}
}
