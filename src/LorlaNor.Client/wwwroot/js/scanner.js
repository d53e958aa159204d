// Document capture for DocumentBatchPhotoEditModal. The camera and the document-scanner SDK are a device this
// program does not have: the user picks an image file in #scanbotContainer instead, and the crop box, rotation and
// filter work on a canvas in #scanbotCropContainer. The result goes back to .NET as a JPEG data URL.
(() => {
    const MAX_SIDE = 2000;
    let image = null;              // the picked picture, as rotated so far (a canvas)
    let crop = null;               // the kept part, in image pixels: { x, y, w, h }
    let filter = 'none';           // 'none', 'grayscale' or 'bw'
    let view = null;               // the crop tool's canvas and its scale

    const el = (html) => { const t = document.createElement('template'); t.innerHTML = html.trim(); return t.content.firstChild; };

    // Turns the image's pixels gray, or black and white around their mean brightness.
    function applyTo(canvas, kind) {
        if (kind === 'none') return canvas;
        const ctx = canvas.getContext('2d');
        const data = ctx.getImageData(0, 0, canvas.width, canvas.height);
        const px = data.data;
        let sum = 0;
        for (let i = 0; i < px.length; i += 4) sum += px[i] = 0.299 * px[i] + 0.587 * px[i + 1] + 0.114 * px[i + 2];
        const mean = sum / (px.length / 4);
        for (let i = 0; i < px.length; i += 4) {
            const v = kind === 'bw' ? (px[i] > mean * 0.9 ? 255 : 0) : px[i];
            px[i] = px[i + 1] = px[i + 2] = v;
        }
        ctx.putImageData(data, 0, 0);
        return canvas;
    }

    // The cropped, filtered picture as a JPEG data URL.
    function result(kind) {
        const out = document.createElement('canvas');
        out.width = Math.round(crop.w);
        out.height = Math.round(crop.h);
        out.getContext('2d').drawImage(image, crop.x, crop.y, crop.w, crop.h, 0, 0, out.width, out.height);
        return applyTo(out, kind).toDataURL('image/jpeg', 0.9);
    }

    function draw() {
        if (!view) return;
        const { canvas, scale } = view;
        const ctx = canvas.getContext('2d');
        canvas.width = Math.round(image.width * scale);
        canvas.height = Math.round(image.height * scale);
        ctx.drawImage(image, 0, 0, canvas.width, canvas.height);
        applyTo(canvas, filter);
        const [x, y, w, h] = [crop.x * scale, crop.y * scale, crop.w * scale, crop.h * scale];
        ctx.fillStyle = 'rgba(0,0,0,0.5)';
        ctx.fillRect(0, 0, canvas.width, y);
        ctx.fillRect(0, y + h, canvas.width, canvas.height - y - h);
        ctx.fillRect(0, y, x, h);
        ctx.fillRect(x + w, y, canvas.width - x - w, h);
        ctx.strokeStyle = '#0d6efd';
        ctx.lineWidth = 2;
        ctx.strokeRect(x, y, w, h);
        ctx.fillStyle = '#0d6efd';
        for (const [cx, cy] of [[x, y], [x + w, y], [x, y + h], [x + w, y + h]]) ctx.fillRect(cx - 6, cy - 6, 12, 12);
    }

    // Dragging a corner moves it; dragging elsewhere draws a new box. A box too small to read is the whole picture again.
    function track(canvas) {
        let anchor = null;
        const at = (e) => {
            const r = canvas.getBoundingClientRect();
            return [Math.min(Math.max((e.clientX - r.left) / view.scale, 0), image.width), Math.min(Math.max((e.clientY - r.top) / view.scale, 0), image.height)];
        };
        canvas.addEventListener('pointerdown', (e) => {
            const [px, py] = at(e);
            const corners = [[crop.x, crop.y], [crop.x + crop.w, crop.y], [crop.x, crop.y + crop.h], [crop.x + crop.w, crop.y + crop.h]];
            const near = corners.findIndex(([cx, cy]) => Math.hypot(cx - px, cy - py) * view.scale < 20);
            anchor = near >= 0 ? corners[3 - near] : [px, py];
            canvas.setPointerCapture(e.pointerId);
        });
        canvas.addEventListener('pointermove', (e) => {
            if (!anchor) return;
            const [px, py] = at(e);
            crop = { x: Math.min(anchor[0], px), y: Math.min(anchor[1], py), w: Math.abs(px - anchor[0]), h: Math.abs(py - anchor[1]) };
            draw();
        });
        canvas.addEventListener('pointerup', () => {
            anchor = null;
            if (crop.w * view.scale < 10 || crop.h * view.scale < 10) crop = { x: 0, y: 0, w: image.width, h: image.height };
            draw();
        });
    }

    // Shows a file picker where the camera's view would be; a picked picture counts as the detected document.
    window.createDocumentScanner = (callbackName, dotNetRef) => {
        const container = document.getElementById('scanbotContainer');
        container.replaceChildren(el(`
            <div class="p-3 text-center border rounded">
                <p class="text-muted">Take or choose a picture of the document.</p>
                <input type="file" class="form-control" accept="image/*" capture="environment" />
            </div>`));
        container.querySelector('input').addEventListener('change', (e) => {
            const file = e.target.files[0];
            if (!file) return;
            const picture = new Image();
            picture.onload = () => {
                const scale = Math.min(1, MAX_SIDE / Math.max(picture.width, picture.height));
                image = document.createElement('canvas');
                image.width = Math.round(picture.width * scale);
                image.height = Math.round(picture.height * scale);
                image.getContext('2d').drawImage(picture, 0, 0, image.width, image.height);
                URL.revokeObjectURL(picture.src);
                crop = { x: 0, y: 0, w: image.width, h: image.height };
                filter = 'none';
                dotNetRef.invokeMethodAsync(callbackName, image.toDataURL('image/jpeg', 0.9));
            };
            picture.src = URL.createObjectURL(file);
        });
    };

    window.disposeDocumentScanner = () => document.getElementById('scanbotContainer')?.replaceChildren();

    // The picked picture with a crop box to drag and a choice of filter.
    window.openCroppingTool = () => {
        const container = document.getElementById('scanbotCropContainer');
        if (!container || !image) return;
        const canvas = el('<canvas class="d-block mx-auto" style="touch-action: none; cursor: crosshair;"></canvas>');
        const filters = el(`
            <div class="btn-group btn-group-sm d-flex mt-2" role="group" aria-label="Filter">
                <button type="button" class="btn btn-outline-secondary" data-filter="none">Original</button>
                <button type="button" class="btn btn-outline-secondary" data-filter="grayscale">Grayscale</button>
                <button type="button" class="btn btn-outline-secondary" data-filter="bw">Black &amp; white</button>
            </div>`);
        const mark = () => filters.querySelectorAll('button').forEach(b => b.classList.toggle('active', b.dataset.filter === filter));
        filters.addEventListener('click', (e) => {
            if (!e.target.dataset.filter) return;
            filter = e.target.dataset.filter;
            mark();
            draw();
        });
        container.replaceChildren(el('<p class="small text-muted mb-1">Drag across the picture, or drag a corner, to crop it.</p>'), canvas, filters);
        const width = container.clientWidth || 600;
        view = { canvas, scale: Math.min(width / image.width, (window.innerHeight * 0.6) / image.height) };
        mark();
        track(canvas);
        draw();
    };

    // A quarter turn clockwise; the crop box turns with the picture.
    window.rotateImage = () => {
        if (!image) return;
        const turned = document.createElement('canvas');
        turned.width = image.height;
        turned.height = image.width;
        const ctx = turned.getContext('2d');
        ctx.translate(turned.width, 0);
        ctx.rotate(Math.PI / 2);
        ctx.drawImage(image, 0, 0);
        crop = { x: image.height - crop.y - crop.h, y: crop.x, w: crop.h, h: crop.w };
        image = turned;
        if (view) window.openCroppingTool();
    };

    window.cropImage = (callbackName, dotNetRef) => image && dotNetRef.invokeMethodAsync(callbackName, result(filter));

    // As cropImage, with a document filter (black and white unless one was chosen).
    window.applyFilter = (callbackName, dotNetRef) => image && dotNetRef.invokeMethodAsync(callbackName, result(filter === 'none' ? 'bw' : filter));

    window.disposeCroppingTool = () => {
        view = null;
        document.getElementById('scanbotCropContainer')?.replaceChildren();
    };
})();
