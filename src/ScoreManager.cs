/// <summary>
/// Manager the score.
/// </summary>
public class ScoreManager
{
	/// <summary>
	/// The score is held only in encrypted string form; the empty string marks "never set" and
	/// reads as 0.
	/// </summary>
	private string _score = "";
	
	/// <summary>
    /// The score of the game
    /// </summary>
    public int score{
        get{
			if (_score != "")
				return int.Parse(Crypto.Decrypt(_score));
			
			return 0;
        }
        
        set{
			
            _score = Crypto.Encrypt(value.ToString());
        }
    }
	
	/// <summary>
    /// Increases the score.
    /// </summary>
    /// <returns>The score.</returns>
    /// <param name="p_amount">Points to add.</param>
    public int IncreaseScore(int p_amount){
        //logic of score
        return (score += p_amount);
    }
}
