/*
 * Declares HUD element kinds, numbered from 1, and game states.
 */
using UnityEngine;

public enum HUDTYPE { health = 1, meatPower, score, numDeaths };
public enum GAMESTATE { MAIN_MENU, MAIN_GAME, NEW_GAME, HELP, OPTIONS, LEADERBOARDS, PAUSED, RESUME_GAME };
