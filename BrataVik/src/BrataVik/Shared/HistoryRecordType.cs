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
        None = 5,
        // How ActProcessor files a mail under each of them.
        EmailLink = SubjectOnly,
        EmailMessageTextOnly = BodyAndSubject,
        EmailMessageWithAttachment = BodySubjectAndAttachments,
        EmailMessageWithoutAttachment = SubjectAndAttachments,
        Email = AttachWhenAttachment,
        Meeting = None,
        // The history types of SendToActForm's list, in its order.
        OUTGOING_EMAIL = SubjectOnly,
        EMAIL = BodyAndSubject,
        INCOMING_PHONE = BodySubjectAndAttachments,
        OUTGOING_PHONE = SubjectAndAttachments,
        PERSONAL = AttachWhenAttachment,
        // The attachment types of the settings list, in its order.
        Interactions = SubjectOnly,
        Emails = BodyAndSubject,
        Appointments = BodySubjectAndAttachments,
        Literature = SubjectAndAttachments,
        Letters = AttachWhenAttachment,
        Tasks = None
    }
}
