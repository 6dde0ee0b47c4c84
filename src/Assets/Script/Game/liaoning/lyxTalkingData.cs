public class lyxTalkingData : velnetraTalkingData { }
