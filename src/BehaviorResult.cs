//Enumerador de resultados de condição ou ações.
	//  O que? 
	//   Estes blocos de comportamento tem como objetivo controlar a ocorrência de eventos
	//  baseados em estado de variáveis, vetores, etc ("condição") ou controlar o desenrolar de eventos
	//  em determinado período de tempo ou em condição ("ação") 
	
public enum  BehaviorResult {
	/// <summary>
	/// The block has not finished yet and must be evaluated again.
	/// </summary>
	RUNNING,
	SUCCESS,
	FAIL
}
