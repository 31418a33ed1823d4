namespace PDFmdx
{
    /// <summary>
    /// Who and what an error report is about: the process, the machine and user, the template and
    /// layout, the job, and the address that takes the error e-mail instead of the configured one.
    /// </summary>
    public class ErrorData
    {
        public int procId;
        public string wsName;
        public string userName;
        public string template;
        public string layout;
        public int jobId;
        public string jobName;
        public string jobDesc;
        public string customEmail;

        public ErrorData(int procId, string wsName, string userName, string template, string layout, int jobId, string jobName, string jobDesc, string customEmail)
        {
            this.procId = procId;
            this.wsName = wsName;
            this.userName = userName;
            this.template = template;
            this.layout = layout;
            this.jobId = jobId;
            this.jobName = jobName;
            this.jobDesc = jobDesc;
            this.customEmail = customEmail ?? "";
        }
    }
}
