// Mono's WinForms (XplatUIX11) is not safe for forms on several threads at once
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
