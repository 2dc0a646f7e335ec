public enum QuestState { NotStarted, InProgress, Complete }
