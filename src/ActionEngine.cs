using UnityEngine;
using com.aquiris.events;
using com.aquiris.gui;
using com.aquiris.motion.tween;

public class ActionEngine : MonoBehaviour
{	
	public static ActionEngine instance;
	public GameStates gameState;
	public StageLimits stageLimits;
	public Difficulty difficulty;
	public ArenaCamera gamePlayCamera;
	public PhysicMaterial collidersMaterial;
	public SoundNode gamePlayTrack;
	public SoundNode chefaoTrack;
	public SoundNode ambientSound;
	public Environment environment;
	
	public AvatarMenu avatarMenu;
	
	public HitsMenu hits;
	public PointsMenu pointsMenu;
	public ScoreManager scoreManager;
	public ComboManager comboManager;
	public Transform[] bossArrivePositions;
	
	public AchievementManager achievementManager;
	
	private static bool tryAgain;
	
	public AudioClip trilhaMenu;
	public AudioClip trilhaGameOver;
	public AudioSource trilhas;
	private void Start(){
		trilhas = gameObject.AddComponent<AudioSource>();
		trilhas.loop = true;
		trilhas.volume = 0;
		instance = this;
		
		difficulty = Difficulty.EASY;
		
		scoreManager = new ScoreManager();
		
		if (tryAgain)
		{
			tryAgain = false;
			ChangeState(GameStates.IN_GAME);
		}
		else
		{
			ChangeState(GameStates.INTRO);
			
			trilhas.clip = trilhaMenu;
			trilhas.Play();	
			
			ByteTween.Add(trilhas, "volume", 1f, 2, 0, com.aquiris.motion.tween.transition.LinearEase.Ease);	
		}
	}
	

	public void ChangeState(GameStates p_state){
		gameState = p_state;
		switch(gameState){
			case GameStates.IN_GAME:
				if (trilhas.isPlaying)
				{
					ByteTween.Add(trilhas, "volume", 0f , 1 ,0 , com.aquiris.motion.tween.transition.LinearEase.Ease).AddListener(TweenEventType.COMPLETE,delegate(TweenEvent tEvt) {
	                    trilhas.Stop();
	                });
				}
				
				scoreManager.score = 0;
				
				instance.gamePlayTrack.Fade(0.5f, 1);
				instance.ambientSound.Fade(1f, 1);
				LevelManager.instance.Enable();
			break;
			
			case GameStates.INTRO:
				LevelManager.instance.Disable();
				GUIManager.telaInicial.alpha = 1;
				
				GUIManager.telaInicial.AddListener(TelaInicial.PLAY_PRESSED,delegate(GUIBaseEvent evt){
						GUIManager.telaInicial.Hide(1);
                    	GUIManager.telaInicial.RemoveAllListeners(TelaInicial.PLAY_PRESSED);
                    	
                    	GUIManager.telaInstructions.alpha = 0;
						GUIManager.telaInstructions.Show(0.5f);
						GUIManager.telaInstructions.AddListener(TelaInstructions.INSTRUCTIONS_PRESSED,delegate(GUIBaseEvent evt1){
							
							GUIManager.telaInstructions.Hide(1);
                    		GUIManager.telaInstructions.RemoveAllListeners(TelaInstructions.INSTRUCTIONS_PRESSED);
							
							GUIManager.history1.alpha = 0;
							GUIManager.history1.Show(0.5f);
							GUIManager.history1.AddListener(TelaHistoria1.H1_PRESSED,delegate(GUIBaseEvent evt2){
								
								GUIManager.history1.Hide(1);
                    			GUIManager.history1.RemoveAllListeners(TelaHistoria1.H1_PRESSED);
								instance.ChangeState(GameStates.IN_GAME);
							});
						});
                });
			break;
			
			case GameStates.END:
				AchievementManager.SendStat(StatsData.ON_GAME_OVER, scoreManager.score);
				#if !UNITY_EDITOR
				Application.ExternalCall("AchievementUnityComm.doUnityGameEnded");
				#endif

				LevelManager.instance.Disable();
				GUIManager.painelCentral.Hide();
				
				//stop current trilha
				trilhas.volume = 0;
				if (trilhas.isPlaying) trilhas.Stop();
					
				instance.gamePlayTrack.Fade(0f, 1);
				instance.ambientSound.Fade(0f, 1);
				if (instance.chefaoTrack.audio.isPlaying) instance.chefaoTrack.Fade(0f, 1);
				
				//toca trilha do game over
				trilhas.clip = trilhaGameOver;
				trilhas.Play();
				
				ByteTween.Add(trilhas, "volume", 1f, 1f, 0, com.aquiris.motion.tween.transition.LinearEase.Ease);
				
				GUIManager.gameOver.score = instance.scoreManager.score;
				GUIManager.gameOver.Show();
				GUIManager.gameOver.AddListener(TelaGameOver.MENU,delegate(GUIBaseEvent evt){
						GUIManager.gameOver.RemoveAllListeners(TelaGameOver.MENU);
						GUIManager.gameOver.RemoveAllListeners(TelaGameOver.RETRY);
                    	GUIManager.gameOver.HideNow();
                    	ByteTween.CancelAll();
                    	
                    	if (trilhas.isPlaying)
                    		trilhas.Stop();
                    	
                    	GUIManager.ClearStage();
                    	Application.LoadLevel(0);
                });
				
				GUIManager.gameOver.AddListener(TelaGameOver.RETRY,delegate(GUIBaseEvent evt){
						GUIManager.gameOver.RemoveAllListeners(TelaGameOver.MENU);
						GUIManager.gameOver.RemoveAllListeners(TelaGameOver.RETRY);
                    	GUIManager.gameOver.HideNow();
                    	tryAgain = true;
                    	ByteTween.CancelAll();
                    	
                    	if (trilhas.isPlaying)
                    		trilhas.Stop();
                    	
                    	GUIManager.ClearStage();
                    	Application.LoadLevel(0);
                });
			break;
		}
	}
	
	public void HeroDied(){
		ChangeState(GameStates.END);
	}
}
