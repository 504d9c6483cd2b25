namespace Garvavan.Evvero.EBConnect.WebReferences {
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.BrowsableAttribute(false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void balanceCompletedEventHandler(object sender, balanceCompletedEventArgs e);

	//---
}
