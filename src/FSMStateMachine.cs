/// <summary>
/// Runs one state at a time: a change leaves the current state and enters the next.
/// </summary>
public class FSMStateMachine {

	FSMBaseState currentState;

	public void changeToNextState(FSMBaseState state){
		if(currentState != null){
			currentState.DoExit();
		}
		currentState = state;
		currentState.DoEnter();
	}

	// Runs the current state once per call.
	public void FSMUpdate(){
		currentState.DoExecute();
	}
}
