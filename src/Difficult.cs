/*
 * Difficulty of a mission; Mission.GetDifficult turns it into the label the mission map shows.
 */
public enum Difficult
{
	EASY,
	MEDIUM,
	HARD
}
