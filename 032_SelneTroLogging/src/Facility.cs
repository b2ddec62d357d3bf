namespace SelneTro.Logging
{
    /// <summary>
    /// Log categories; explicit value 0 starts the sequence, so new members belong at the end to
    /// keep the others' numbers unchanged.
    /// </summary>
    public enum Facility
    {
        Application = 0,
        Audit,
        License,
        ManagementConsole,
        Performance,
        QixPerformance,
        HttpTraffic,
        ExternalServices,
        Script,
        Security,
        Session,
        SSE,
        Synchronization,
        System,
        Traffic,
        UserManagement,
        TaskExecution,
        Automation,
        RuleAudit,
        AuditActivity,
        AuditSecurity,
        Service,
        QixCounter,
        RuleFilterAudit
    }
}
