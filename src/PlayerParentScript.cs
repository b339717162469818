/*
 * Shared base for player controllers. It holds score, bonus score, health, jump and checkpoint
 * state behind simple getters and setters, kills the player when they fall below fallDeathHeight,
 * and counts down a jump timer each frame. Subclasses override KillPlayer and RestartGame to add
 * behaviour; here KillPlayer does nothing.
 */
using UnityEngine;

public class PlayerParentScript : BaseObjectScript
{
    // Player-specific Properties
    //**********************************************************

    //this should be overridden by child classes
    public float fallDeathHeight = -10000;

    protected float jumpTimer;
    protected float jumpTimerMax = 0.05f;

    protected int numJumpsLeft;
    protected int numJumpsMax = 1;

    protected int isOnGround;
    protected int numDeaths;

    public bool isDead;
    protected int health = 2;
    protected int healthMax = 2;

    protected int score;
		protected int bonusWinScore;
		protected int bonusScore;

    protected GameObject hud;
    protected GameObject currentCheckpoint;

    protected TrailRenderer myTrail;
    protected int SAVE_score;

    public int GetScore() { return score; }
		/// <summary>
		/// Adds the bonus score to the base score without changing either value.
		/// </summary>
		public int GetScorePlusBonus() { return score + bonusScore; }
		public int GetBonusWinScore() { return bonusWinScore; }
		public int GetBonusScore() { return bonusScore; }
    public int GetHealth() { return health; }
    public int GetMaxHealth() { return healthMax; }
    public int GetNumDeaths() { return numDeaths; }
    public int GetIsOnGround() { return isOnGround; }

		public void SetBonusWinScore(int num) { bonusWinScore = num; }
		public void SetBonusScore(int num) { bonusScore = num; }

    //**********************************************************

    protected override void Start()
    {
        base.Start();
        // The HUD is looked up by tag once at Start; if no object has the HUD tag,
        // SendLoseMessageToHUD does nothing.
        hud = GameObject.FindWithTag ("HUD");
        myTrail = GetComponent<TrailRenderer>();
    }

    protected virtual void Update()
    {
        //if the player is off the screen, kill them
        if (transform.position.y < fallDeathHeight)
        {
            // This check runs every frame, so KillPlayer is called on each frame the player stays
            // below the height unless an override moves them.
            KillPlayer(0);
        }

        //jump timer
        //***************************************************
        jumpTimer -= Time.deltaTime;
        //cap it so that it doesn't wrap around and cause problems
        if (jumpTimer < -1000)
        {
            jumpTimer = -1000;
        }
        //***************************************************
    }

    public virtual void KillPlayer(int damageType) {}
    public void OnPickupEvent(int points) { score += points; }
    /// <summary>
    /// Clears only the bonus score here; score, health and checkpoint are left to overrides.
    /// </summary>
    public virtual void RestartGame() { SetBonusScore(0); }
    public void SendLoseMessageToHUD()
    {
        if (hud)
        {
            // DontRequireReceiver avoids an error when the HUD object has no ShowLoserMessage
            // handler.
            hud.SendMessage("ShowLoserMessage", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnCheckpointEvent(GameObject checkpointObj)
    {
        currentCheckpoint = checkpointObj;
        // Saves a snapshot of the score at this checkpoint in SAVE_score.
        SAVE_score = score;
    }
}
