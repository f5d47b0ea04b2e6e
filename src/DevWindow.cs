/*
 * Provides an in-game developer console. CheckDevMode watches mouse presses for a tap pattern in
 * the upper half of the screen and instantiates the DevWindow prefab when the pattern completes.
 * Awake wires the send, clear and close buttons and builds the command list. Until login succeeds,
 * submitted text is treated as a password and compared by its MD5 hex digest. After that, input is
 * lowercased and dispatched by its first word, with the help listing as the fallback.
 */
using System.Text;
using System.Security.Cryptography;
using UnityEngine.Events;
using System;
using Pelnelin;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DevWindow : MonoBehaviour
{
	/// <summary>
	/// Pairs a command word with the usage line that Help prints. Execute receives every token,
	/// including the command word at index 0.
	/// </summary>
	private class Command
	{
		public readonly string name;
		public Action<string[]> Execute;
		public readonly string usage;

		public Command(string name, string usage, Action<string[]> execution)
		{
			this.name = name;
			this.Execute = execution;
			this.usage = usage;
		}
	}

	public Button sendButton;
	public Button clearButton;
	public Button closeButton;
	public InputField commandField;
	public Text outputText;

	private bool login = false;
	/// <summary>
	/// Compared with CalculateMD5Hash output using case-sensitive string equality, so the stored
	/// digest must be uppercase hex.
	/// </summary>
	private string password = "<PASSWORD_MD5_HASH>";

	private List<Command> commands;

	private void Awake()
	{
		UnityEvent onClick = sendButton.onClick;

		onClick.AddListener(new UnityAction(this.OnSendButtonClicked));

		UnityEvent onClearClick = clearButton.onClick;

		onClearClick.AddListener(OnClearButtonClicked);

		UnityEvent onCloseClick = closeButton.onClick;
		// Destroys the whole GameObject rather than hiding it, so reopening the console needs a
		// new instance.
		onCloseClick.AddListener(() => {
			Destroy(gameObject);
		});

		commands = LoadCommands();
	}

	/// <summary>
	/// Runs as a coroutine and yields every frame. Every tap must land in the top half of the
	/// viewport, and its left/right half must follow the sequence, where 0 is left of centre. A
	/// wrong tap ends the attempt and the check restarts.
	/// </summary>
	public static IEnumerator CheckDevMode()
	{
		int[] sequence = new int[]{ 0, 1, 0, 0, 1, 1 };
		GameObject devWindow = null;

		int i = 0;
		while (i < sequence.Length)
		{
			if (Input.GetMouseButtonDown(0) && devWindow == null)
			{
				var viewPortTouchPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);

				// A tap at viewport (0.3, 0.8) gives xPart 0 and yPart true, which matches the
				// first step.
				int xPart = (viewPortTouchPosition.x < 0.5f) ? 0 : 1;
				bool yPart = viewPortTouchPosition.y > 0.5f;

				if (xPart == sequence[i] && yPart)
				{
					if (++i == sequence.Length)
					{
						devWindow = (GameObject)Instantiate(Resources.Load("DevWindow"));
					}
				}
				else
				{
					// Jumping i to the end exits the loop with devWindow still null, so the wait
					// is skipped and the full sequence is needed again.
					i = sequence.Length;
				}
			}
			yield return null;
		}

		// Restarts once the window opened here is closed, so a second one is not opened over it.
		while (devWindow != null)
			yield return null;

		//Restart
		yield return CheckDevMode();
	}


	private void OnSendButtonClicked()
	{
		// An empty field splits into one empty token, which matches no command and falls through
		// to Help.
		string[] tokens = commandField.text.Split(' ');

		commandField.text = "";

		if (tokens.Length == 0)
			return;

		if (login)
		{
			for (int i = 0; i < tokens.Length; i++)
			{
				// Lowercasing happens only after login, so the password itself is matched
				// case-sensitively.
				tokens[i] = tokens[i].ToLower();
			}
			ExecuteCommand(tokens);
		}
		else
		{
			// Only the first token is hashed, so anything after a space is ignored.
			login = CalculateMD5Hash(tokens[0]) == password;
			OnClearButtonClicked();

			if (login)
			{
				SendOutput("Welcome");
			}
			else
			{
				SendOutput("Wrong Password");
			}
		}
	}

	private void SendOutput(string output)
	{
		outputText.text += output + "\n";
	}

	private void OnClearButtonClicked()
	{
		outputText.text = "";
	}

	private void Help()
	{
		SendOutput("--Help--");
		for (int i = 0; i < commands.Count; i++)
		{
			SendOutput(commands[i].usage);
		}
	}

	/// <summary>
	/// Matches the lowercased first token exactly against command names. The first match wins, and
	/// an unknown name prints help.
	/// </summary>
	private void ExecuteCommand(string[] tokens)
	{
		string commandName = tokens[0];

		if (commandName == "help")
		{
			Help();
			return;
		}
		for (int i = 0; i < commands.Count; i++)
		{
			if (commands[i].name == commandName)
			{
				commands[i].Execute(tokens);
				return;
			}
		}
		Help();
	}

	/// <summary>
	/// Encodes input as ASCII, so non-ASCII characters become '?'. Returns 32 uppercase hex
	/// characters.
	/// </summary>
	public static string CalculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = MD5.Create();
		byte[] inputBytes = Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);

		// step 2, convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			// "X2" pads each byte to two digits, so byte 10 becomes "0A".
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
	/// <summary>
	/// Command names are lowercase because input is lowercased before lookup.
	/// </summary>
	private List<Command> LoadCommands()
	{
		List<Command> commands = new List<Command>();

		commands.Add(new Command("reset", "reset - resets the user data", tokens=> {
			SendOutput("reset data");
			DalDataManager.Reset();
			DalDataManager.Save();
		}));

		commands.Add(new Command("data", "data - shows player data", tokens => {
			SendOutput(DalDataManager.Dump());
		}));

		return commands;
	}
	/// <summary>
	/// Accepts exactly a command word plus one color token. On any failure, c is left as magenta or
	/// the parse default and a message is printed.
	/// </summary>
	private bool ParseColor(string[] tokens, out Color c)
	{
		if(tokens.Length != 2)
		{
			if (tokens.Length != 2)
			{
				SendOutput("Missing color code");
			}
			c = Color.magenta;
			return false;
		}
		if (!ColorUtility.TryParseHtmlString(tokens[1], out c))
		{
			SendOutput("Invalid color code");
			return false;
		}
		return true;
	}
}
