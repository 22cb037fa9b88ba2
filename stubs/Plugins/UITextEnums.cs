// Stand-in for the UIToolkit plug-in's text enums, written from the game's calls.
public enum UITextAlignMode { Left, Center, Right }

public enum UITextVerticalAlignMode { Top, Middle, Bottom }

public enum UITextLineWrapMode { None, AlwaysHyphenate, MinimumLength }
