/// <summary>
/// A state of FSMStateMachine: entered, executed each update, exited.
/// </summary>
public abstract class FSMBaseState {

	protected FSMStateMachine stateMachine;

	public FSMBaseState(FSMStateMachine stateMachine){
		this.stateMachine = stateMachine;
	}

	public abstract void DoEnter();
	public abstract void DoExecute();
	public abstract void DoExit();
}
