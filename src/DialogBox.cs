/*
 * Runs scripted dialogs in a slider-based box. SetNewDialog picks one of eight phrase sets by
 * index, starts the box opening, and shows the first phrase. Each phrase stays on screen for
 * dialogWaitingTime, and then a coroutine moves on to the next. After the last phrase the box
 * closes back to 0.2 and Stanza1, plus Stanza2 and Stanza3 when they exist, are told which dialog
 * ended. Update animates the slider for opening and closing, which are mutually exclusive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogBox : MonoBehaviour 
{
	public static DialogBox Current;

	public Slider SliderComponent;
	public Text TextComponent;
	public Image IconComponent;
	public Sprite[] CharactersIcons;

	/// <summary>
	/// Seconds each phrase is shown. The first dialog's seven phrases therefore take 35 seconds
	/// before EndDialog runs.
	/// </summary>
	private float dialogWaitingTime = 5.0f;
	/// <summary>
	/// Slider change per second, not a duration. Opening from the closed value 0.2 to 1 takes 1.6
	/// seconds.
	/// </summary>
	private float openingTime = 0.5f;

	private int phrasesIndex;
	private string[] phrases;
	
	/// <summary>
	/// Index into CharactersIcons. The dialogs use 0 and 1, so the array needs at least two
	/// sprites.
	/// </summary>
	private int iconsIndex;

	private bool canWaitTimes;

	private bool pressAnyKey;

	private bool isOpening;
	private bool isClosing;

	#region FIRST DIALOG
	private string[] firstDialogPhrases = new string[]
	{
		"Oh... So, you are here...",
		"This is a test... A test for your mind.",
		"Your power here, will not help you much.",
		"Ready?",
		"YOU... ",
		"SHALL NOT...",
		"PASS!"
	};

	private int firstDialogIconsIndex = 1;
	private bool firstDialogCanWaitTime = false;
	#endregion

	#region SECOND DIALOG
	private string[] secondDialogPhrases = new string[]
	{
		"As long as I can pronounce my spells,",
		"you’ll never be able to beat me!"
	};

	private int secondDialogIconsIndex = 1;
	private bool secondDialogCanWaitTime = true;
	#endregion

	#region THIRD DIALOG
	private string[] thirdDialogPhrases = new string[]
	{
		"Think, my pupil! How can you beat a wizard?",
		"perhaps you've played too few RPG..."
	};

	private int thirdDialogIconsIndex = 1;
	private bool thirdDialogCanWaitTime = true;
	#endregion

	#region FOURTH DIALOG
	private string[] fourthDialogPhrases = new string[]
	{
		"(I think i have to silence him...)",
		"(Maybe... the Volume!)"
	};

	private int fourthDialogIconsIndex = 0;
	private bool fourthDialogCanWaitTime = true;
	#endregion

	#region FIFTH DIALOG
	private string[] fifthDialogPhrases = new string[]
	{
		"You... You have defeated me...",
		"Now you are ready for the other rooms..."
	};

	private int fifthDialogIconsIndex = 1;
	private bool fifthDialogCanWaitTime = false;
	#endregion

	#region SIXTH DIALOG
	private string[] sixthDialogPhrases = new string[]
	{
		"It seems that I need a gear...",
		"But, where can I found it?"
	};

	private int sixthDialogIconsIndex = 0;
	private bool sixthDialogCanWaitTime = true;
	#endregion

	#region SEVENTH DIALOG
	private string[] seventhDialogPhrases = new string[]
	{
		"I think I've allready seen a gear before...",
		"But where..."
	};
	
	private int seventhDialogIconsIndex = 0;
	private bool seventhDialogCanWaitTime = true;
	#endregion

	#region EIGHTH DIALOG
	private string[] eighthDialogPhrases = new string[]
	{
		"Time...",
		"I think I have to alter the time...",
		"But how..."
	};
	
	private int eighthDialogIconsIndex = 0;
	private bool eighthDialogCanWaitTime = false;
	#endregion

	public int DialogIndex {get;private set;}

	private void Awake()
	{
		Current = this;
		// -1 means no dialog has started yet.
		this.DialogIndex = -1;
	}

	private void Update()
	{
		if(this.isOpening)
		{
			this.SliderComponent.value += this.openingTime * Time.deltaTime;
			if(this.SliderComponent.value >= 1)
			{
				this.SliderComponent.value = 1;
				this.isOpening = false;
			}
		}
		else if(this.isClosing)
		{
			this.SliderComponent.value -= this.openingTime * Time.deltaTime;
			// Closing stops at 0.2, not 0, so a closed box stays partly visible.
			if(this.SliderComponent.value <= 0.2f)
			{
				this.SliderComponent.value = 0.2f;
				this.isClosing = false;
			}
		}
	}

	public void SetNewDialog(int dialogIndex)
	{
		this.DialogIndex = dialogIndex;
		// This starts at -1 because NextDialog increments before reading, which makes the first
		// phrase shown index 0.
		this.phrasesIndex = -1;
		// A running dialog's phrase timer is dropped, so each phrase of the new one stays its full time.
		StopAllCoroutines();

		// An index outside 0–7 matches no case and keeps the previous phrases. If no dialog ever
		// ran, phrases is null and NextDialog throws.
		switch(this.DialogIndex)
		{
			case 0:
				this.phrases = this.firstDialogPhrases;
				this.iconsIndex = this.firstDialogIconsIndex;
				this.canWaitTimes = this.firstDialogCanWaitTime;
			break;
			case 1:
				this.phrases = this.secondDialogPhrases;
				this.iconsIndex = this.secondDialogIconsIndex;
				this.canWaitTimes = this.secondDialogCanWaitTime;
			break;
			case 2:
				this.phrases = this.thirdDialogPhrases;
				this.iconsIndex = this.thirdDialogIconsIndex;
				this.canWaitTimes = this.thirdDialogCanWaitTime;
			break;
			case 3:
				this.phrases = this.fourthDialogPhrases;
				this.iconsIndex = this.fourthDialogIconsIndex;
				this.canWaitTimes = this.fourthDialogCanWaitTime;
			break;
			case 4:
				this.phrases = this.fifthDialogPhrases;
				this.iconsIndex = this.fifthDialogIconsIndex;
				this.canWaitTimes = this.fifthDialogCanWaitTime;
			break;
			case 5:
				this.phrases = this.sixthDialogPhrases;
				this.iconsIndex = this.sixthDialogIconsIndex;
				this.canWaitTimes = this.sixthDialogCanWaitTime;
			break;
			case 6:
				this.phrases = this.seventhDialogPhrases;
				this.iconsIndex = this.seventhDialogIconsIndex;
				this.canWaitTimes = this.seventhDialogCanWaitTime;
			break;
			case 7:
				this.phrases = this.eighthDialogPhrases;
				this.iconsIndex = this.eighthDialogIconsIndex;
				this.canWaitTimes = this.eighthDialogCanWaitTime;
			break;
		}

		this.NextDialog ();

		this.isOpening = true;
		this.isClosing = false;
	}

	private void NextDialog()
	{
		this.phrasesIndex++;
		// Past the last phrase no coroutine is started, so the chain of WaitTimeForNextDialog
		// calls ends here.
		if (this.phrasesIndex >= this.phrases.Length) 
		{
			this.EndDialog();
		} 
		else 
		{
			this.IconComponent.sprite = this.CharactersIcons[this.iconsIndex];
			this.TextComponent.text = this.phrases[this.phrasesIndex];
			StartCoroutine(WaitTimeForNextDialog());
		}
	}

	private void EndDialog()
	{
		this.isClosing = true;

		// Stanza1.Current is used without a null check, so a Stanza1 must exist in any scene that
		// finishes a dialog.
		Stanza1.Current.IsEndedDialog(this.DialogIndex);
		if (Stanza2.Current != null)
			Stanza2.Current.IsEndedDialog(this.DialogIndex);
		if(Stanza3.Current != null)
			Stanza3.Current.IsEndedDialog(this.DialogIndex);
	}

	private IEnumerator WaitTimeForNextDialog()
	{
		yield return new WaitForSeconds (dialogWaitingTime);
		this.NextDialog ();
	}
}
