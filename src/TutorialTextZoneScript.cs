/*
 * Word-wraps the tutorial text into the line slots of the TextMesh objects and pages through the
 * lines with next and previous buttons. Setting Text rebuilds the line list and shows the first
 * page. AssignLines redraws the current page, hides the button at either end and raises
 * Finished_Read whenever the last line is on screen.
 */
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;

public class TutorialTextZoneScript : MonoBehaviour
{
	public TutorialLineScript[] _lines;
	public ClickablePlaneScript	_nextTextButton;
	public ClickablePlaneScript _previousTextButton;

	private string 							_text;
	private List<string>					_computedLines;
	private int								_currentLine = 0;

	public string Text
	{
		get { return _text; }
		set 
		{ 
			_text = value;
			InitializeText();
		}
	}

	public event Action Finished_Read;

	private void Start()
	{
		if(_nextTextButton != null)
			_nextTextButton.Clicked += NextLines;
		if(_previousTextButton != null)
			_previousTextButton.Clicked += PreviousLines;
		// An empty handler keeps the event from being null once started.
		Finished_Read += delegate() {};
	}

	private void InitializeText()
	{
		_computedLines = new List<string>();
		_currentLine = 0;
		// Each source line is translated on its own and then wrapped word by word.
		string[] splits = Text.Trim().Split(Environment.NewLine.ToCharArray());
		StringBuilder builder = new StringBuilder(_lines[0]._maxCharCount);
		int linecounter = 0;
		foreach(string s in splits)
		{
			string translated = LocalisationKit.Instance.Translate("id", WBProfileManager.Instance.GetLang(), s);
			foreach(string splitWord in translated.Split(" ".ToCharArray()))
			{
				if(Regex.IsMatch(splitWord, "^[ \t]+$") || splitWord.Equals(string.Empty))
					continue;
				// A word starts a new line when the current length plus the word would reach that
				// slot's _maxCharCount, and linecounter cycles through the slots' limits. For
				// example, with a limit of 20, a builder at 15 characters and a 6-character word,
				// 21 ≥ 20, so the line is closed first.
				if(builder.Length + splitWord.Length >= _lines[linecounter]._maxCharCount)
				{
					_computedLines.Add(builder.ToString());
					builder = new StringBuilder();
					linecounter = linecounter == _lines.Length - 1 ? 0 : linecounter + 1;
				}
				builder.Append(splitWord);
				builder.Append(" ");
			}
				// Each source line closes its own line, so explicit line breaks are kept.
				_computedLines.Add(builder.ToString());
				builder = new StringBuilder();
				linecounter = (linecounter == _lines.Length - 1) ? 0 : linecounter + 1;
		}
		AssignLines();
	}
	
	private void ClearLines()
	{
		foreach(TutorialLineScript tuto in _lines)
				tuto.GetComponent<TextMesh>().text = string.Empty;
	}
	
	private void AssignLines()
	{
		ClearLines();
		if(_currentLine == 0 && _previousTextButton != null)
		{
			_previousTextButton.gameObject.SetActiveRecursively(false);
		}
		else if(_previousTextButton != null)
		{
			_previousTextButton.gameObject.SetActiveRecursively(true);
		}
		
		// Next is hidden when the current page already reaches the last computed line.
		if(_currentLine + _lines.Length >= _computedLines.Count && _nextTextButton != null)
		{
			_nextTextButton.gameObject.SetActiveRecursively(false);
		}
		else if(_nextTextButton != null)
		{
			_nextTextButton.gameObject.SetActiveRecursively(true);
		}
		
		int i = _currentLine;
		while(i < _currentLine + _lines.Length && i < _computedLines.Count)
		{
			// Line i goes to slot i modulo the slot count. Because pages step by the slot count,
			// each page starts in slot 0.
			_lines[i % _lines.Length].GetComponent<TextMesh>().text = _computedLines[i];
			i++;
		}

		// This is raised on every redraw that shows the last line, including after paging back and
		// forth.
		if(i >= _computedLines.Count && Finished_Read != null)
		{
			Finished_Read();
		}
	}
	
	private void NextLines()
	{
		if(_computedLines != null)
		{
			// Clicking next on the last page redraws the page without moving, which raises
			// Finished_Read again.
			if(_currentLine + _lines.Length < _computedLines.Count)
				_currentLine += _lines.Length;
			AssignLines();
		}
	}
	
	private void PreviousLines()
	{
		if(_currentLine - _lines.Length >= 0)
		   _currentLine -= _lines.Length;
		AssignLines();
	}

}
