namespace BrataVik.Shared
{
    public enum HistoryRecordType
    {
        /// <summary>
        /// Numbers are fixed explicitly; new kinds must take unused values, never renumber existing
        /// ones.
        /// </summary>
        SubjectOnly = 0,
        BodyAndSubject = 1,
        BodySubjectAndAttachments = 2,
        SubjectAndAttachments = 3,
        AttachWhenAttachment = 4,
        None = 5
    }
}
