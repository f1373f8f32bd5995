/*
 * Draws a textured main menu every OnGUI pass and switches between the menu, quiz and controls
 * panels with flags. Play runs a five-question quiz whose answers, each 1 to 3, are combined into
 * three tiers stored in LevelGenerator.moduleTiers before the Game scene loads. Credits loads
 * scene index 2 and the last button quits. All panels are drawn in a 500 by 400 group placed at
 * the right edge of the screen, a third of the way down.
 */
using UnityEngine;
public class start : MonoBehaviour {
	public Texture2D hibitch;
	public Texture2D start_t;
	public Texture2D credit_t;
	public Texture2D control_t;
	public Texture2D exit_t;
	/// <summary>
	/// The menu buttons are drawn only while all three flags are false, so at most one panel is
	/// ever requested at a time.
	/// </summary>
	private bool play=false;
	private bool credit=false;
	private bool contr=false;
	/// <summary>
	/// Row index into quizzer and slot index into quized for the quiz.
	/// </summary>
	private int question = 0;
	/// <summary>
	/// Holds height at index 0 and width at index 1, the reverse of Rect's width-then-height order
	/// used below.
	/// </summary>
	private int[] dimension = new int[2];
	private int[] center = new int[2];
	private int k = 1;
	/// <summary>
	/// The quiz panel fills rows 0 to 4 and columns 0 to 3.
	/// </summary>
	private string[,] quizzer = new string[6,5];
	private int[] quized = new int[6];

	void OnGUI(){
		
		
		dimension[0] = Screen.height;
		dimension[1] = Screen.width;
		center[0] = dimension [0] / 2;
		center[1] = dimension [1] / 2;
		GUIStyle GUIhibitch = new GUIStyle();
		GUIStyle GUIstart_t = new GUIStyle();
		GUIStyle GUIcredit_t = new GUIStyle();
		GUIStyle GUIcontrol_t = new GUIStyle();
		GUIStyle GUIexit_t = new GUIStyle();
		GUIhibitch.normal.background = hibitch;
		GUIstart_t.normal.background = start_t;
		GUIcredit_t.normal.background = credit_t;
		GUIcontrol_t.normal.background = control_t;
		GUIexit_t.normal.background = exit_t;
		// The outer group covers the whole screen and draws the background. The two EndGroup calls
		// at the end must match these two BeginGroup calls.
		GUI.BeginGroup (new Rect(0, 0, dimension[1], dimension[0]), GUIhibitch );
		GUI.BeginGroup (new Rect(dimension[1] - 500, dimension [0] /3, 500, 400));

		if (!credit && !play && !contr){
			if(GUI.Button(new Rect(30, 0, 260, 75), "", GUIstart_t)){
				print("you clicked play");
				// This button is drawn only while play is false, so clicking it always sets play.
				if(play)play=false;else play=true;
			}
			if(GUI.Button(new Rect(30, 75, 260, 75), "" ,GUIcontrol_t)){ 
				print ("you clicked options");
				if(!contr)contr=true;else contr=false;
			}
			if (GUI.Button(new Rect(30, 150, 260, 75), "", GUIcredit_t)){ 
				print ("you clicked credits");
				if(!credit)credit=true;else credit=false;
			}
			if (GUI.Button(new Rect(30, 225, 260, 75), "", GUIexit_t )){ 
				print ("you clicked quit"); 
				Application.Quit();
			}
		}
		// Loads the credits scene in the same pass in which the button was clicked.
		if(credit){
			Application.LoadLevel(2);
		}

		if(play){
			
			// Each row is a question at index 0 with answers at 1 to 3. Answers store their index,
			// 1 to 3, in quized[question].
			quizzer[0,0] = "How would you become happy?";
			quizzer[0,1] = "There is no path to happiness.\n Happiness is the path";
			quizzer[0,2] = "Learn to let go, that is the\n secret to happiness";
			quizzer[0,3] = "Happiness does not depend on\n what you have. Only on what you think.";
			
			quizzer[1,0] = "The world is imperfect, impure but with virtues."+
				"How does one walk the meandering path,"+
				"around worldly matters to reach Enlightenment?";
			quizzer[1,1] = "I walk a straight path, through both virtue\n and sin, to reach the heavens beyond.";
			quizzer[1,2] = "The impurities of the world shall not burden\n  me."+
				"I walk a path free of earthly bindings.";
			quizzer[1,3] = "Humility is accepting that our ideal\n path may not be the best";
			
			quizzer[2,0] = "Those on the path of Virtue, some would say we "+
				"have a responsibility to guide those living in despair. "+ 
				"How would you guide their hearts.";
			quizzer[2,1] = "I would guide them to be brave. ";
			quizzer[2,2] = "I would guide them to be patient.";
			quizzer[2,3] = "I would guide them to be decisive.";
			
			quizzer[3,0] = "Which of the Three Karmas do you think is the most important?";
			quizzer[3,1] = "Physical Karma";
			quizzer[3,2] = "Verbal Karma";
			quizzer[3,3] = "Mental Karma";
			
			quizzer[4,0] = "A healthy mind is the key to reaching a higher plane of "+
				"existence. Which of the following mental concepts is the "+
				"most important to you?";
			quizzer[4,1] = "Pravrtti-vijňāna : Thought consciousness";
			quizzer[4,2] = "Mano-mana-vijňāna: Thinking consciousness";
			quizzer[4,3] = "Alaya: Store consciousness";

			GUI.Box(new Rect(0,0,320,240),"quiz");
			GUI.Box(new Rect(0,0,320,240),"quiz");
			int j = 40;
			GUI.Label(new Rect(30,j, 260,100),quizzer[question, 0]);
			j+= 80;
			// Answer buttons are stacked 40 px apart below the question, starting at y 120.
			for (int i =1; i < 4; i ++) {
				if(GUI.Button(new Rect(30,j, 260,40), quizzer[question, i])){
					// Clicking an answer advances question within the same OnGUI pass, so the next one
					// appears on the following repaint.
					j=0;
					quized[question] = i;
					question++;
					
				}
				j+= 40;
			}
			// After five answers question reaches 5. Quality is the fifth answer, quized[4], alone.
			if (question >= 5){
				play = false;
				question = 0;
				j = 0;
				// Integer averages round down: answers 1 and 2 give level 1, and answers 3 and 3
				// give 3.
				int level = (quized[0] + quized[1])/2;
				int tileset = (quized[2] + quized[3])/2;
				int quality = quized[4];
				print ("" + level + ":" + tileset + ":" + quality);
				// Keeps quality in the 1 to 3 range.
				if (quality == 0)
					quality = 1;
				// If all three tiers match, quality is shifted (3 to 2, 2 to 1, 1 to 3), so the
				// three tiers are never all equal.
				if(level == quality && tileset == quality){
					if(level == 3)	quality = 2;
					else if(level == 2)	quality = 1;
					else quality = 3;
				}
				print ("" + level + ":" + tileset + ":" + quality);
				
				// Static storage, so these values stay set after the Game scene loads.
				LevelGenerator.moduleTiers[0] = level;
				LevelGenerator.moduleTiers[1] = tileset;
				LevelGenerator.moduleTiers[2] = quality;
				Application.LoadLevel("Game");
			}
		}
		if(contr){
			
			GUI.Box(new Rect(0,0,320,240),"controls");
			GUI.Box(new Rect(0,0,320,240),"controls");
			int j = 20;
			// The back button is drawn first. Clearing contr hides the panel from the next pass
			// on, while the labels still draw in this one.
			if (GUI.Button(new Rect(30,220,260,20), "back")){ contr = false; j =0;}
			GUI.Label(new Rect(30,j, 260,20), "directions:");
			j+= 20;
			GUI.Label(new Rect(60,j, 260,20),"~WASD");
			j+= 20;
			GUI.Label(new Rect(60,j, 260,20),"~directional keys");
			j+= 20;
			GUI.Label(new Rect(60,j, 260,20),"~X-box keypad");
			j+= 20;
			GUI.Label(new Rect(30,j, 260,20), "jump:");
			j+= 20;
			GUI.Label(new Rect(60,j, 260,20), "~space");
			j+= 20;
			GUI.Label(new Rect(60,j, 260,20),"~X-box: A");
			j+= 20;
		}
		GUI.EndGroup();
		GUI.EndGroup();
	}
}
