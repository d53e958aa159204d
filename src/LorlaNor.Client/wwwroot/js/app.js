// The app's own browser functions that its components call through JS interop.

// Saves a file from a URL under the given name.
window.DownloadFile = (fileName, url) => {
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName;
    document.body.appendChild(a);
    a.click();
    a.remove();
};

// Installing the app to the home screen: the browser's install prompt is kept until asked for.
window.BlazorPWA = {
    prompt: null,
    isPWAInstalled: () => window.matchMedia('(display-mode: standalone)').matches || !!navigator.standalone,
    installPWA: async () => {
        if (BlazorPWA.prompt) {
            BlazorPWA.prompt.prompt();
            await BlazorPWA.prompt.userChoice;
            BlazorPWA.prompt = null;
        }
    }
};
window.addEventListener('beforeinstallprompt', e => { e.preventDefault(); BlazorPWA.prompt = e; });

// A guided tour: the hidden block data-tour-name="NAME" lists its steps; each step points at the
// element whose data-tour-step equals its data-target, which is scrolled to and outlined in turn.
window.tour = {
    start: name => {
        const steps = [...document.querySelectorAll(`[data-tour-name="${name}"] [data-tour-step]`)];
        const show = i => {
            document.querySelectorAll('.tour-active').forEach(el => el.classList.remove('tour-active'));
            if (i >= steps.length) return;
            const target = document.querySelector(`[data-tour-step="${steps[i].dataset.target}"]`);
            if (!target) return show(i + 1);
            target.classList.add('tour-active');
            target.title = steps[i].textContent.trim();
            target.scrollIntoView({ block: 'center' });
            target.addEventListener('click', () => show(i + 1), { once: true });
        };
        show(0);
    }
};

// Error reporting in the browser: errors the page does not catch are written to the console with
// the reporting key they would be sent under.
window.load = settings => {
    window.addEventListener('error', e => console.error('Error report', settings?.raygunSettings?.apiKey, e.error ?? e.message));
    window.addEventListener('unhandledrejection', e => console.error('Error report', settings?.raygunSettings?.apiKey, e.reason));
};

// Saves a file the app made in memory (a grid's Excel export) under the given name.
window.DownloadFileFromStream = async (fileName, streamReference) => {
    const url = URL.createObjectURL(new Blob([await streamReference.arrayBuffer()]));
    window.DownloadFile(fileName ?? '', url);
    URL.revokeObjectURL(url);
};
