// The start: builds the game's scene on the engine stand-in and plays it from typed commands, one a
// line, until the input ends or the game quits. An argument names the data folder.
Commands.Start(args.Length > 0 ? args[0] : null);
string theLine;
while (!Commands.quit && (theLine = System.Console.ReadLine()) != null) {
	Commands.Run(theLine);
}
