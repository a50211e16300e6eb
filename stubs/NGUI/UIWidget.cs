public class UIWidget { }
