/*
 * Splits CSV text into a string grid indexed [column, row], parsing each line with one regular
 * expression. SplitCsvGrid parses every line twice. The first pass finds the widest row and the
 * second fills cells, turning doubled quotes into single ones. Cells beyond the end of a short row
 * stay null. The instance is found or created on first access and is kept across scene loads.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;

public class CSVManager : MonoBehaviour 
{
	private static CSVManager s_Instance = null;
	public static CSVManager instance
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( CSVManager ) as System.Type ) as CSVManager;
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject( "CSVManager" );
					s_Instance = obj.AddComponent ( typeof( CSVManager ) ) as CSVManager ;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad (this);
	}

	public void DebugOutputGrid( string[,] grid )
	{
		string textOutput = "";
		for (int y = 0; y < grid.GetUpperBound(1); y++) 
		{
			for (int x = 0; x < grid.GetUpperBound(0); x++) 
			{
				textOutput += grid[x,y];
				textOutput += "|";
			}
			textOutput += "\n";
		}
	}
	
	public string[,] SplitCsvGrid( string csvText )
	{
		// Splits only on '\n', so a quoted value that contains a newline is parsed as two separate
		// lines.
		string[] lines = csvText.Split("\n"[0]);

		// finds the max width of row
		int width = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			string[] row = SplitCsvLine(lines[i]);
			width = Mathf.Max(width, row.Length);
		}
		
		// creates new 2D string grid to output to
		string[,] outputGrid = new string[width + 1, lines.Length + 1];
		for (int y = 0; y < lines.Length; y++) 
		{
			string[] row = SplitCsvLine(lines[y]);
			for (int x = 0; x < row.Length; x++) 
			{
				outputGrid[x,y] = row[x];
				
				// This line was to replace "" with " in my output. 
				outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
			}
		}
		
		return outputGrid;
	}
	
	// splits a CSV row 
	// data,data2,"this has some \n, data3,data4\n some new line stuff"
	
	
	public string[] SplitCsvLine( string line )
	{
		// Each match is one field plus an optional trailing comma. The field is either empty (a
		// lookahead at a comma or line break), a quoted value with its outer quotes dropped and
		// doubled quotes kept, or a run with no comma or line break. Named group x is group 1
		// under ExplicitCapture. For example, a,"b,c",d yields a, b,c and d.
		return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches( line,
		                                                                                                    @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		                                                                                                    System.Text.RegularExpressions.RegexOptions.ExplicitCapture ) select m.Groups[1].Value).ToArray();
	}
};
