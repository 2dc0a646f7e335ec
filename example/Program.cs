using System;

public static class Program {
	public static void Main(){
		Scene.Build();
		Console.WriteLine(Scene.Status());
		string line;
		while((line = Console.ReadLine()) != null && line.Trim() != "quit"){
			Console.WriteLine(Scene.Do(line) ?? Scene.Status());
		}
	}
}
